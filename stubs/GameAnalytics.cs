// Stands in for the analytics SDK (namespace GameAnalyticsSDK). The analytics service is not
// rebuilt: a design event is recorded in DesignEvents and printed.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>
        /// Every design event sent, in order.
        /// </summary>
        public static readonly List<string> DesignEvents = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            DesignEvents.Add(eventName);
            Debug.Log("Analytics: " + eventName);
        }
    }
}
