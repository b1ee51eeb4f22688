// Stand-in for Firebase Analytics: logged events and screens are kept in lists (while collection is enabled).
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string name;
        public readonly object value;
        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }
    }

    public static class FirebaseAnalytics
    {
        public static readonly List<(string name, Parameter[] parameters)> events = new List<(string, Parameter[])>();
        public static bool collectionEnabled = true;
        public static readonly List<string> screens = new List<string>();

        public static void SetAnalyticsCollectionEnabled(bool enabled) { collectionEnabled = enabled; }
        /// <summary>
        /// The screenClass argument is ignored here, and only the name is kept.
        /// </summary>
        public static void SetCurrentScreen(string screenName, string screenClass) { if (collectionEnabled) screens.Add(screenName); }
        public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }
        /// <summary>
        /// Events are stored as given, without the SDK's checks on name length and parameter count.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (collectionEnabled) events.Add((name, parameters));
        }
    }
}
