// Stand-in for the GameAnalytics SDK: design and resource events are kept in lists.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source = 1, Sink = 2 }

    public static class GameAnalytics
    {
        public static readonly List<string> designEvents = new List<string>();
        public static readonly List<(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)> resourceEvents
            = new List<(GAResourceFlowType, string, float, string, string)>();

        public static void NewDesignEvent(string eventName) { designEvents.Add(eventName); }

        /// <summary>
        /// Unlike the SDK, this stub does not check that the currency and item type are set up in
        /// the settings.
        /// </summary>
        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            resourceEvents.Add((flowType, currency, amount, itemType, itemId));
        }
    }
}
