// Stand-ins for the ad services the scripts call: the AdMob plug-in (admob), Unity Ads
// (UnityEngine.Advertisements), Heyzap and StartApp. No ad network is here: each call only prints
// what it was asked, and no interstitial is ever ready or available.
using UnityEngine;

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize LetfBanner = new AdSize("LetfBanner"), SmartBanner = new AdSize("SmartBanner");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public enum AdPosition { TOP_CENTER, MIDDLE_LEFT }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        public static Admob Instance() => instance;
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) => Engine.Log($"ad: Admob banner {size} at {position} ({instanceName})");
        public void removeBanner(string instanceName) => Engine.Log($"ad: Admob remove banner ({instanceName})");
        public bool isInterstitialReady() => false;
        public void showInterstitial() => Engine.Log("ad: Admob show interstitial (none ready)");
        public void loadInterstitial() => Engine.Log("ad: Admob load interstitial");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => false;
        public static void Show() => Engine.Log("ad: Unity Ads show (none ready)");
    }
}

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static bool IsAvailable() => false;
        public static void fetch() => Engine.Log("ad: Heyzap fetch");
        public static void show() => Engine.Log("ad: Heyzap show (none available)");
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() => Engine.Log("ad: StartApp load");
        public static void showAd() => Engine.Log("ad: StartApp show (no network here)");
    }
}
