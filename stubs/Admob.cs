// An ad-service stand-in for the AdMob plug-in, not a rebuild: a load makes that ad ready at
// once and raises onAdLoaded; a show with an ad ready prints what it shows and uses the ad up,
// and the player's close reaches the handlers at the next frame. Nothing is shown when no ad is
// ready.
using System.Collections;
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 2;
    }

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdClosed = "onAdClosed";
    }

    public class Admob
    {
        static Admob instance;
        public AdmobEventHandler bannerEventHandler, interstitialEventHandler, rewardedVideoEventHandler;
        string bannerID, interstitialID, rewardedVideoID;
        bool interstitialReady, rewardedVideoReady;
        AdmobPlayer player;

        public static Admob Instance() => instance ?? (instance = new Admob());

        public void setForChildren(bool forChildren) { }

        public void setTesting(bool testing) { }

        public void initAdmob(string bannerID, string fullID)
        {
            this.bannerID = bannerID;
            interstitialID = fullID;
        }

        public void showBannerRelative(AdSize size, int position, int marginY) => Debug.Log("ad: banner " + bannerID);

        public void removeBanner() => Debug.Log("ad: banner removed");

        public void loadInterstitial()
        {
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            Debug.Log("ad: interstitial " + interstitialID);
            Closed(false);
        }

        public void loadRewardedVideo(string unitId)
        {
            rewardedVideoID = unitId;
            rewardedVideoReady = true;
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public bool isRewardedVideoReady() => rewardedVideoReady;

        public void showRewardedVideo()
        {
            if (!rewardedVideoReady) return;
            rewardedVideoReady = false;
            Debug.Log("ad: rewarded video " + rewardedVideoID);
            Closed(true);
        }

        // The player closes the ad at the next frame.
        void Closed(bool rewardedVideo)
        {
            if (player == null)
            {
                var go = new GameObject("[Admob]");
                Object.DontDestroyOnLoad(go);
                player = go.AddComponent<AdmobPlayer>();
            }
            player.StartCoroutine(Close(rewardedVideo));
        }

        IEnumerator Close(bool rewardedVideo)
        {
            yield return null;
            (rewardedVideo ? rewardedVideoEventHandler : interstitialEventHandler)?.Invoke(AdmobEvent.onAdClosed, "");
        }
    }

    class AdmobPlayer : MonoBehaviour { }
}
