// Stand-in for the analytics SDK: nothing is sent anywhere, each event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("Analytics: initialized");
        public static void NewDesignEvent(string eventName) => Debug.Log("Analytics: " + eventName);
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) =>
            Debug.Log("Analytics: business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType + " receipt=" + receipt + " signature=" + signature);
    }
}
