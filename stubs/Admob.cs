// Stand-in for the admob ad plugin, which can't be had here: no ad is fetched or shown. It keeps the
// interstitial's state, prints what it would show, and tells the handlers when an ad closes.
using System;
using UnityEngine;

namespace admob
{
    public class Admob
    {
        static Admob instance;
        bool interstitialReady;
        public event Action<string, string> bannerEventHandler;
        public event Action<string, string> interstitialEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        public void initAdmob(string bannerID, string interstitialID)
        {
            Debug.Log("admob: banner " + bannerID + ", interstitial " + interstitialID);
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Debug.Log("admob: banner " + instanceName + " shown");
            bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName);
        }

        public void removeBanner(string instanceName)
        {
            Debug.Log("admob: banner " + instanceName + " removed");
        }

        public bool isInterstitialReady() => interstitialReady;

        public void loadInterstitial()
        {
            interstitialReady = true;
            Debug.Log("admob: interstitial loaded");
        }

        // The user closes the ad at once.
        public void showInterstitial()
        {
            interstitialReady = false;
            Debug.Log("admob: interstitial shown");
            interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 8;
    }

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdClosed = "onAdClosed";
    }
}
