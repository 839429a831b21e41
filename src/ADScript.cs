/*
 * Wraps AdMob and Chartboost ad calls in one MonoBehaviour that survives scene loads. Start
 * registers AdMob event handlers, initializes AdMob with the banner and interstitial IDs, creates
 * Chartboost, caches a Chartboost interstitial and an AdMob interstitial, then shows a bottom
 * banner. Other code reaches the object through Instance and calls the Show methods. When an ad is
 * not ready, those methods request a load instead. Close events reload the next ad so one is
 * pending for the following call.
 */
using UnityEngine;
using admob;
using UnityEngine.UI;
using DG.Tweening;

public class ADScript : MonoBehaviour
{
    public string BannerID;
    public string IntestitialID;
    public string RewardedVideoID;
    public string BannerIDIOS;
    public string IntestitialIDIOS;
    public string Android_CB_App_ID;
    public string Android_CB_App_Sign;
    public string IOS_CB_App_ID;
    public string IOS_CB_App_Sign;
    public bool _istestMode = false;


    /// <summary>
    /// Cached singleton. Start overwrites it with this object, and the getter falls back to a scene
    /// search only while it is still null.
    /// </summary>
    private static ADScript instance = null;

    /// <summary>
    /// Set in Start, so ShowIntestitial, ShowRewardedVideo and RemoveBanner rely on Start having
    /// run first.
    /// </summary>
    private admob.Admob ad;

    private ADScript()
    {

    }

    public static ADScript Instance
    {
        get
        {
            if (ADScript.instance == null)
            {
                // FindObjectOfType returns null when no active ADScript exists, so Instance can
                // still be null.
                ADScript.instance = FindObjectOfType<ADScript>();
            }
            return ADScript.instance;
        }
    }



    // Use this for initialization
    void Start()
    {
        // The title scene's ADScript becomes the one every scene's ad call reaches.
        instance = this;
        // Keeps this object and its AdMob event subscriptions alive when scenes change.
        DontDestroyOnLoad(gameObject);
        Admob.Instance().bannerEventHandler += onBannerEvent;
        Admob.Instance().interstitialEventHandler += onInterstitialEvent;
        Admob.Instance().rewardedVideoEventHandler += onRewardedVideoEvent;
        Admob.Instance().setForChildren(true);
        Admob.Instance().setTesting(_istestMode);

        ad = Admob.Instance();
        ad.setForChildren(true);
        ad.setTesting(_istestMode);
        ad.initAdmob(BannerID, IntestitialID);
        
        ChartboostInit();
        ChartboostLoad();
        loadInterstitial();
        ChartboostSDK.Chartboost.setMediation(ChartboostSDK.CBMediation.AdMob, "1.0");
        ShowBanner();

    }

    public void ChartboostLoad()
    {
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    public void ShowChartbost()
    {
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
    }

    void ChartboostInit()
    {
        ChartboostSDK.Chartboost.CreateWithAppId(Android_CB_App_ID, Android_CB_App_Sign);
    }


    public void ShowIntestitial()
    {
        Admob.Instance().showInterstitial();
        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
        }
        else
        {
            loadInterstitial();
        }

    }

    /// <summary>
    /// A call made while nothing is cached only starts a load, and the video shows on a later call
    /// once it has loaded.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (ad.isRewardedVideoReady())
        {
            ad.showRewardedVideo();
        }
        else
        {
            ad.loadRewardedVideo(RewardedVideoID);
        }
    }

    public void ShowBanner()
    {
        Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.BOTTOM_CENTER, 0);
    }

    public void RemoveBanner()
    {
        ad.removeBanner();
    }

    /// <summary>
    /// Requests a load only when no interstitial is already ready.
    /// </summary>
    public void loadInterstitial()
    {
        if (!(Admob.Instance().isInterstitialReady()))
        {
            Admob.Instance().loadInterstitial();
        }
    }

    /// <summary>
    /// Loading again after a close keeps an interstitial pending for the next show call.
    /// </summary>
    void onInterstitialEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            Admob.Instance().loadInterstitial();
        }
    }

    void onBannerEvent(string eventName, string msg)
    {

    }
    /// <summary>
    /// Reloading after a close keeps a rewarded video cached for the next ShowRewardedVideo call,
    /// and every event is logged.
    /// </summary>
    void onRewardedVideoEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            Admob.Instance().loadRewardedVideo(RewardedVideoID);
        }
        Debug.Log("handler onRewardedVideoEvent---" + eventName + "   " + msg);
    }
    
    /// <summary>
    /// Opens the privacy policy page through the platform's URL handler.
    /// </summary>
    public void Policy()
    {
        Application.OpenURL("https://privacy.example/privacy-policy/");
    }
}
