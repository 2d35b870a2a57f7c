// Stands in for the analytics SDK (namespace GameAnalyticsSDK). The analytics service is not
// rebuilt: a design event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("Analytics: " + eventName);
        }
    }
}
