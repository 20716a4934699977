/*
 * Holds static string slots for ad network, analytics and app identifiers. Every field starts null
 * and nothing in this class assigns them, so readers must handle null.
 */
using UnityEngine;

namespace SelteMex
{
   public class AdIDs
    {
        public static string AdmobBannerID=null;
        public static string AdmobInterID = null;

        public static string LeadboltAppTrackerID=null;

        public static string HeyZapPublisherKey = null;

        public static string FlurryID = null;

        public static string PackageName = null;

        public static string GoogleAnalyticsID = null;

        public static string AppName = null;
        public static string AppBundleID = null;
        public static string UnityAdID = null;
        public static string SuperSonicKey = null;
    }
}
