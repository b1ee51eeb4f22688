// Stand-in for the Vibration plug-in: a phone buzz, which does nothing here.
public static class Vibration
{
    public static void Vibrate(long milliseconds) { }
}
