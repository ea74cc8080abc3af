/*
 * Holds the app's ad-network, analytics and store identifiers as static strings shared by every
 * script; each one starts out null until something assigns it.
 */
using UnityEngine;

namespace SelteMex
{
[System.Serializable]
public class AdIDs
{
    public static string AdmobBannerID;
    public static string AdmobInterID;
    public static string LeadboltAppTrackerID;
    public static string HeyZapPublisherKey;
    public static string FlurryID;
    public static string PackageName;
    public static string GoogleAnalyticsID;
    public static string AppName;
    public static string AppBundleID;
    public static string UnityAdID;
	public static string SuperSonicKey;
}
}
