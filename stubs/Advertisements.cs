// The two ad services, plain stand-ins: no ad is fetched or shown. Unity Ads always has an ad
// ready and only logs that one was shown; GoogleMobileAd only logs that it was initialised and
// that an interstitial was loaded.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Debug.Log("Advertisement: an ad was shown");
    }
}

public static class GoogleMobileAd
{
    public static bool IsInited;

    public static void Init()
    {
        IsInited = true;
        Debug.Log("GoogleMobileAd: initialised");
    }

    public static void LoadInterstitialAd() => Debug.Log("GoogleMobileAd: interstitial loaded");
}
