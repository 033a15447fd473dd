// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): events are recorded and printed.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            Record("design " + eventName);
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            // The receipt and signature are ignored here, whereas the real SDK sends them for
            // purchase validation.
            Record("business " + itemType + " " + itemId + " " + amount + " " + currency + " " + cartType);
        }

        private static void Record(string line)
        {
            Events.Add(line);
            Console.WriteLine("[GameAnalytics] " + line);
        }
    }
}
