// Stand-in for the OneSignal push SDK: the tags it is given are kept.
using System.Collections.Generic;

public static class OneSignal
{
    public static readonly Dictionary<string, string> tags = new Dictionary<string, string>();

    public static void SendTag(string key, string value) { tags[key] = value; }
}
