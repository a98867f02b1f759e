/*
 * Game-side ad controller built on AdsControllerInGame: the first Start configures the shared
 * AdsManager with the IDs from AdsHelper, and the show methods forward to it. bNoAds or bVip turns
 * off both interstitial and static ads.
 */
using UnityEngine;

using CommonCode;
public class AdCtrl :  AdsControllerInGame
{
    bool bEditor = false;
    public bool bNoAds = false;
    
    public bool bVip = false;
    int lockLevel;
    public static AdCtrl instance { get; set; }
    // Use this for initialization
    void Awake()
    {
    }
    /// <summary>
    /// 做两件事，注入 AdsManager 让其可用。单例内启动 init过程
    /// </summary>
    private static bool m_isInited = false;    
    void Start()
    {
        // The flag is static, so only the first AdCtrl to start becomes instance and configures
        // AdsManager; later copies return early and are not kept across scenes.
        if (m_isInited) // 保证只初始化一次
        {
            return;
        }
        instance = this;
        m_isInited = true;
        Debug.Log("ad start");
        DontDestroyOnLoad(gameObject);

        // init registers the SDK callbacks and must come before the banner and ad IDs are added.
        AdsManager.instance.init(AdsHelper.ADMOB_APP_ID);
        AdsManager.instance.initBanner(AdsHelper.ADMOB_BANNER_ID);
        AdsManager.instance.addRewardedVideoId(AdsHelper.ADMOB_REWARDVIDEO_ID);
        AdsManager.instance.addInterstitialId(AdsHelper.ADMOB_INTERSTITIAL_ID);
    }
    public override bool IsStaticAdValid()
    {
        if (bNoAds || bVip)
        {
            return false;
        }
        return true;
    }
    public bool IsNoAds()
    {
        return bVip || bNoAds;
    }
    public override void ShowStaticAd()
    {
    }
    public override bool IsDynamicAdValid()
    {
        return !IsNoAds();
    }
    public override void ShowDynamicAd(System.Action finish = null)
    {
        if (bEditor)
        {
            return;
        }
        AdsManager.instance.interstitialAds(AdsHelper.ADMOB_INTERSTITIAL_ID, finish);
    }
    /// <summary>
    /// 获取是否出banner相应结果false为不显示，true为ture
    /// </summary>
    /// <param name="bShow">false为不显示，true为ture</param>
    public void ShowBannerAd(bool bShow)
    {
        AdsManager.instance.setBannerVisiable(bShow);
    }
    public void OnFinish()
    {
    }
    public void ShowContinueAds(System.Action finish)
    {
        if (bEditor)
        {
            finish();
            return;
        }
        
        // When no rewarded video is ready the player sees a toast and finish is never called.
        if (!AdsManager.instance.isRewardedVideoValid(AdsHelper.ADMOB_REWARDVIDEO_ID))
        {
            Toast.instance.ShowMessage("Sorry.no videos.Please try later.", 1.5f);
            return;
        }
        // finish runs only after a reward was granted; closing early or a display failure calls
        // OnFailed instead, both on a later frame.
        AdsManager.instance.rewardedVideo(AdsHelper.ADMOB_REWARDVIDEO_ID, finish, OnFailed);
    }
    public void OnFailed()
    {
        GamePlayManager.instance.CancleAdsShow();
    }
}
