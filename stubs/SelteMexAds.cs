// Stand-in for the publisher's ad/analytics SDK (namespace SelteMex: MelrovikAds, and TenlogixAds, the same SDK under a second name; UtilsGssSdk; the network-handler base classes): it shows nothing and records what it is asked; with no ad server here the network handlers answer NetworkCallFailure.
using System.Collections.Generic;
using UnityEngine;

namespace SelteMex
{
    /// <summary>
    /// The SDK's static calls. Requests are recorded in public lists for tests to read; Reset()
    /// clears everything (UtilsGssSdk.Logged too). TenlogixAds inherits all of this, so both names share one state.
    /// </summary>
    public class MelrovikAds
    {
        /// <summary>The cross-promotion package ids, '*'-separated; null until init.</summary>
        public static string CrossPromoPackages;

        /// <summary>The list init sets: this stand-in's own placeholder package ids.</summary>
        public const string DefaultCrossPromoPackages = "com.example.app1*com.example.app2";

        public static readonly List<string> ScreensLogged = new List<string>();
        public static readonly List<string> Interstitials = new List<string>();
        public static readonly List<string> ExitAds = new List<string>();
        public static readonly List<string> Banners = new List<string>();
        /// <summary>What init was given (null: no server answer, the SDK's default ids).</summary>
        public static string InitData;
        public static bool initialised;
        public static int quitCount;
        public static int unityVideoCount;

        private static bool allAdsRemoved;

        protected MelrovikAds() { }

        public static void Reset()
        {
            CrossPromoPackages = null;
            ScreensLogged.Clear();
            Interstitials.Clear();
            ExitAds.Clear();
            Banners.Clear();
            InitData = null;
            initialised = false;
            quitCount = 0;
            unityVideoCount = 0;
            allAdsRemoved = false;
            UtilsGssSdk.Logged.Clear();
        }

        public static void init(string data)
        {
            InitData = data;
            initialised = true;
            CrossPromoPackages = DefaultCrossPromoPackages;
        }

        public static void logScreen(string screenName) { ScreensLogged.Add(screenName); }

        /// <summary>Recorded unless all ads were removed.</summary>
        public static void getInterestitial(string place)
        {
            if (!allAdsRemoved)
                Interstitials.Add(place);
        }

        public static void getExitAd(string place) { ExitAds.Add(place); }

        public static void removeAllAds() { allAdsRemoved = true; }

        public static bool areAllAdsRemoved() { return allAdsRemoved; }

        public static void onApplicationQuit() { quitCount++; }
    }

    /// <summary>The same SDK under its second name, with its banner and video calls.</summary>
    public class TenlogixAds : MelrovikAds
    {
        public static int BannerTopLeftPosition = 0;

        /// <summary>Recorded (the place) when shown, unless all ads were removed.</summary>
        public static void getBanner(string place, int position, bool show)
        {
            if (show && !areAllAdsRemoved())
                Banners.Add(place);
        }

        public static void showUnityVideo() { unityVideoCount++; }
    }

    public class UtilsGssSdk
    {
        public static readonly List<string> Logged = new List<string>();

        public static void Log(string message)
        {
            Logged.Add(message);
            Debug.Log("GssSdk: " + message);
        }
    }

    /// <summary>
    /// Base of a script that the SDK answers with its ad server's data. There is no server here:
    /// the answer is NetworkCallFailure, given in Awake (a message its subclasses do not define).
    /// </summary>
    public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
    {
        public abstract void NetworkCallFailure(string errorMsg);
        public abstract void NetworkCallSuccess(string data);

        private void Awake()
        {
            NetworkCallFailure("GSS: no ad server to reach");
        }
    }

    /// <summary>The same contract for the SDK's other generation.</summary>
    public abstract class PELDERIXNetworkHandlerDelegate : MonoBehaviour
    {
        public abstract void NetworkCallFailure(string errorMsg);
        public abstract void NetworkCallSuccess(string data);

        private void Awake()
        {
            NetworkCallFailure("PELDERIX: no ad server to reach");
        }
    }
}
