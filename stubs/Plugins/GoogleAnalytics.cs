// Stand-in for the Google Analytics plug-in: each hit is logged with Debug.Log, nothing is sent.
using UnityEngine;

public enum GoogleAnalyticsHitType
{
    EVENT, SCREENVIEW
}

public class GoogleAnalytics
{
    public static class Client
    {
        static GoogleAnalyticsHitType hitType;
        static string category, action, label;

        public static void CreateHit(GoogleAnalyticsHitType type)
        {
            hitType = type;
            category = action = label = "";
        }

        public static void SetEventCategory(string value) { category = value; }
        public static void SetEventAction(string value) { action = value; }
        public static void SetEventLabel(string value) { label = value; }

        public static void Send()
        {
            if (hitType == GoogleAnalyticsHitType.EVENT)
                SendEventHit(category, action, label);
            else
                Debug.Log("[GoogleAnalytics] screen");
        }

        public static void SendScreenHit(string screen)
        {
            Debug.Log("[GoogleAnalytics] screen " + screen);
        }

        public static void SendEventHit(string eventCategory, string eventAction, string eventLabel)
        {
            Debug.Log("[GoogleAnalytics] event " + eventCategory + "/" + eventAction + "/" + eventLabel);
        }
    }
}
