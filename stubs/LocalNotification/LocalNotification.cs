// Stand-in for the local-notification plug-in: scheduled notifications are kept by id until cancelled (none is ever shown).
using System;
using System.Collections.Generic;

public static class LocalNotification
{
    public static readonly Dictionary<int, (TimeSpan delay, string title, string message)> scheduled = new Dictionary<int, (TimeSpan, string, string)>();

    public static void SendNotification(int id, TimeSpan delay, string title, string message) { scheduled[id] = (delay, title, message); }
    public static void CancelNotification(int id) { scheduled.Remove(id); }
}
