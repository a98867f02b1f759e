/*
 * Wraps MaxSdk banner, interstitial and rewarded ads and reports ad events to the statistics
 * service. SDK callbacks only set flags or queue IDs; Update turns them into delegate calls and
 * delayed reloads on the next frame. One pair of finish and fail delegates is shared by
 * interstitial and rewarded ads, so the latest show call decides which callback runs. init must
 * come first, followed by initBanner, addInterstitialId and addRewardedVideoId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
namespace CommonCode
{
    public class AdsManager : MonoBehaviour
    {

        public static AdsManager instance;
        /// <summary>
        /// Runs on the first access to the type, so instance exists without placing the component
        /// in a scene; the object survives scene loads.
        /// </summary>
        static AdsManager()
        {
            GameObject gameObject = new GameObject("AdsManager");
            instance = gameObject.AddComponent<AdsManager>();
            DontDestroyOnLoad(gameObject);
        }
        public const string TAG = "AdsManager ";
        /// <summary>
        /// Set by interstitialAds and rewardedVideo, run at most once by Update after onAdsFinish
        /// raises the flag, then cleared.
        /// </summary>
        public System.Action onAdsFinishDelegate;
        public System.Action onAdsFailDelegate;

        List<string> FailLoadBannerIDs = new List<string>();
        /// <summary>
        /// Ad unit IDs whose load failed; Update starts a delayed reload for each and empties the
        /// list.
        /// </summary>
        List<string> FailLoadIADIDs = new List<string>();
        List<string> FailLoadRADIDs = new List<string>();
        public int IDForProtocol105 = 475;

        string bannerID;
        bool bannerVisiable;

        /// <summary>
        /// Counts banner load events and is only ever increased, so after one successful load the
        /// banner counts as valid from then on.
        /// </summary>
        int BannerLoadedCount;

        /// <summary>
        /// Set when a rewarded ad closes or fails to display; Update then starts
        /// AfterRewardAdClosed.
        /// </summary>
        bool NeedRunAfterRewardAdClosed = false;
        /// <summary>
        /// Set by the reward event and reset by rewardedVideo; decides whether a closed video ends
        /// in the finish or the fail delegate.
        /// </summary>
        bool needRewardWhenVideoClose = false;

        bool needRunOnAdsFinish = false;
        bool needRunOnAdsFail = false;
        // Update is called once per frame
        void Update()
        {
            // Each delegate is cleared after it runs so one ad result triggers its callback once;
            // a flag raised while no delegate is set is simply dropped.
            if (needRunOnAdsFinish) {
                this.needRunOnAdsFinish = false;
                if (this.onAdsFinishDelegate != null) {
                    this.onAdsFinishDelegate();
                    this.onAdsFinishDelegate = null;
                }
            }

            if (needRunOnAdsFail)
            {
                needRunOnAdsFail = false;
                if (onAdsFailDelegate != null)
                {
                    onAdsFailDelegate();
                    onAdsFailDelegate = null;
                }
            }

            if (NeedRunAfterRewardAdClosed) {
                NeedRunAfterRewardAdClosed = false;
                StartCoroutine(AfterRewardAdClosed());
            }

            // deal fail load 
            if (FailLoadIADIDs.Count > 0)
            {
                // Each failed ID gets its own retry coroutine with a 6-second wait; if that load
                // fails again the load-failed handler queues the ID anew, so retries repeat every
                // 6 seconds until a load succeeds.
                foreach (var failID in FailLoadIADIDs)
                {
                    StartCoroutine(loadInterstitialAdDelay(6, failID));
                }
                // Cleared after the loop, not inside it, since changing a List while enumerating
                // it throws.
                FailLoadIADIDs.Clear();
            }

            if (FailLoadRADIDs.Count > 0)
            {
                foreach (var failID in FailLoadRADIDs)
                {
                    StartCoroutine(loadRewardedVideoDelay(6, failID));
                }
                FailLoadRADIDs.Clear();
            }

        }
        /// <summary>
        /// Each call adds the SDK event handlers again, so init must run only once or every event
        /// is handled twice.
        /// </summary>
        public void init(string appid)
        {
            MaxSdkAndroid.SetSdkKey(appid);
            MaxSdkAndroid.InitializeSdk();
            InitInterstitialCallbacks();
            InitRewardAdCallbacks();
            InitBannerCallbacks();
        }

        #region admob


        public bool isScreenSupportBanner() {
            
            return true;
        }

        #region banner

        void InitBannerCallbacks()
        {
            MaxSdkCallbacks.OnBannerAdClickedEvent += (string adid) => {
                Debug.Log(TAG + "bannerView.OnAdLeavingApplication");
                // The fourth argument marks the ad kind in every report (1 banner, 2 interstitial,
                // 4 rewarded); in load reports the last one is 1 for a successful load and -1 for
                // a failed one.
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "a000", adid, "1", string.Empty, "50",string.Empty);
            };

            MaxSdkCallbacks.OnBannerAdLoadFailedEvent += (string adid, int code) => {
                Debug.Log(TAG + "bannerView.OnAdFailedToLoad");
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "ad_requst_re", adid, "1", string.Empty, "50", "-1");
            };

            MaxSdkCallbacks.OnBannerAdLoadedEvent += (string adid) => {
                Debug.Log(TAG + "bannerView.OnAdLoaded");
                ++this.BannerLoadedCount;
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "ad_requst_re", adid, "1", string.Empty, "50","1");
            };


        }
        public void initBanner(string adid)
        {
            Debug.Log(TAG + "initBanner " + adid);
            this.bannerID = adid;
            // Only the last ID passed here is used by setBannerVisiable.
            MaxSdkAndroid.CreateBanner(adid, MaxSdkBase.BannerPosition.BottomCenter);
            
        }
        /// <param name="visiable"> 判断是否可以打开banner</param>
        public void setBannerVisiable(bool visiable)
        {
            // Calls made before any banner has loaded are ignored entirely, and IsBannerVisiable
            // keeps its old value.
            if (this.BannerLoadedCount <= 0) {
                return;
            }
            bannerVisiable = visiable;
            if (visiable)
            {
                MaxSdkAndroid.ShowBanner(this.bannerID);
            }
            else
            {
                MaxSdkAndroid.HideBanner(this.bannerID);
            }
        }
        public IEnumerator setBannerVisiableDelay(float time, bool visiable)
        {
            yield return new WaitForSeconds(time);
            this.setBannerVisiable(visiable);
        }
        /// <summary>
        /// 判断BannerAd是否为空,
        /// </summary>
        /// <returns>returns true: 含有广告</returns>
        public bool isBannerValid()
        {
            return this.BannerLoadedCount > 0;
        }

        public bool IsBannerVisiable
        {
            get {
                return bannerVisiable;
            }
        }
        #endregion

        #region interstitial

        void InitInterstitialCallbacks()
        {
            MaxSdkCallbacks.OnInterstitialLoadedEvent += (string adid) => {
                Debug.Log(TAG + "interstitial.OnAdLoaded");
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "ad_requst_re", adid, "2", string.Empty, "50", "1");
            };
            MaxSdkCallbacks.OnInterstitialLoadFailedEvent += (string adid,int code) => {
                Debug.Log(TAG + "interstitial.OnAdFailedToLoad");
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "ad_requst_re", adid, "2", string.Empty, "50", "-1");
                // Queued here and retried by Update after a delay.
                FailLoadIADIDs.Add(adid);
            };
            MaxSdkCallbacks.OnInterstitialHiddenEvent += (string adid) => {
                Debug.Log(TAG + "interstitial.OnAdClosed");                 
                // The next interstitial for the same ID starts loading as soon as one closes, and
                // the finish delegate runs on the next Update.
                MaxSdkAndroid.LoadInterstitial(adid);
                this.onAdsFinish();
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "f000", adid, "2", string.Empty, "50", string.Empty);
            };
            MaxSdkCallbacks.OnInterstitialAdFailedToDisplayEvent += (string adid, int code) => {
                Debug.Log(TAG + "interstitial.OnAdFailedToDisplay");                 
                MaxSdkAndroid.LoadInterstitial(adid); // load next
                // A failed display is still reported as finished, so the caller's flow continues
                // as if the ad had closed.
                this.onAdsFinish();
            };
            MaxSdkCallbacks.OnInterstitialClickedEvent += (string adid) => {
                Debug.Log(TAG + "interstitial.OnAdLeavingApplication");                 
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "a000", adid, "2", string.Empty, "50", string.Empty);
            };
        }

        /// <summary>
        /// 设置插屏,若没设置无法使用,设置当版本问题不加载该项广告
        /// </summary>
        public void addInterstitialId(string adid)
        {
            Debug.Log(TAG + "addInterstitialId " + adid);
            MaxSdkAndroid.LoadInterstitial(adid);
           
        }


        IEnumerator loadInterstitialAdDelay(float time, string adid)
        {
            yield return new WaitForSeconds(time);
            MaxSdkAndroid.LoadInterstitial(adid);
        }
        /// <summary>
        ///  返回插屏广告对象是否为空  True:
        /// </summary>
        /// <returns></returns>
        public bool isInterstitialValid(string adid)
        {

            return MaxSdkAndroid.IsInterstitialReady(adid);
        }
        /// <summary>
        /// Shows the interstitialAds.
        /// </summary>
        /// <param name="ID">IAD_ID.</param>
        /// <param name="adsFinishDelegate">Ads finish delegate.</param>
        public void interstitialAds(string adid, System.Action onAdsFinishDelegate)
        {
            // When no interstitial is ready the finish delegate still runs on the next frame, so
            // callers get finish either way.
            if (isInterstitialValid(adid)) // 不为空
            {
                Debug.Log(TAG + "interstitial.OnAdOpening");                 
                this.onAdsFinishDelegate = onAdsFinishDelegate;
                MaxSdkAndroid.ShowInterstitial(adid);
            }
            else
            {
                this.onAdsFinishDelegate = onAdsFinishDelegate;
                this.onAdsFinish();
            }
        }
        #endregion

        #region  reward
        void InitRewardAdCallbacks()
        {
            /// Gets raised when the rewarded video has loaded its content
            MaxSdkCallbacks.OnRewardedAdLoadedEvent += (string adid) => {
                Debug.Log(TAG + "RewardBasedVideoAd.Instance.OnAdLoaded");                 
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "ad_requst_re", adid, "4", string.Empty, "50", "1");
            };
            /// The event handler for when rewarded video ads fail to load
            MaxSdkCallbacks.OnRewardedAdLoadFailedEvent += (string adid, int code) => {
                Debug.Log(TAG + "RewardBasedVideoAd.Instance.OnAdFailedToLoad " + code);                 
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "ad_requst_re", adid, "4", string.Empty, "50", "-1");
                
                //need handle fail load
                FailLoadRADIDs.Add(adid);
                
            };
            /// The event handler for when the rewarded video opens its content.
            MaxSdkCallbacks.OnRewardedAdDisplayedEvent += (string adid) => {
                Debug.Log(TAG + "RewardBasedVideoAd.Instance.OnAdOpening");
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "f000", adid, "4", string.Empty, "50", string.Empty);
            };
            /// The event handler for when the reward video leaves the app (e.g. user clicks on it)
            MaxSdkCallbacks.OnRewardedAdClickedEvent += (string adid) => {
                Debug.Log(TAG + "RewardBasedVideoAd.Instance.OnAdLeavingApplication");                
                CompanySDKInterfaces.Statistics.Upload105Statistics(this.IDForProtocol105, "a000", adid, "4", string.Empty, "50", string.Empty);
            };
            /// The event handler for when the rewarded video closes its content.
            MaxSdkCallbacks.OnRewardedAdHiddenEvent += (string adid) => {
                Debug.Log(TAG + "RewardBasedVideoAd.Instance.OnAdClosed");  
                MaxSdkAndroid.LoadRewardedAd(adid);
                // The reward outcome is decided later in AfterRewardAdClosed, not here.
                this.NeedRunAfterRewardAdClosed = true;
            };
            /// The event handler for when the rewarded video is considered viewed and the reward can be granted
            MaxSdkCallbacks.OnRewardedAdReceivedRewardEvent += (string adid,MaxSdkBase.Reward reward) => {
                Debug.Log(TAG + "RewardBasedVideoAd.Instance.OnAdRewarded");                 
                this.needRewardWhenVideoClose = true;
            };
            /// The event handler for when video ads fail to play
            MaxSdkCallbacks.OnRewardedAdFailedToDisplayEvent += (string adid,int code) => {
                
                Debug.Log(TAG + "RewardBasedVideoAd.Instance.FailedToDisplay " + code);                 
                MaxSdkAndroid.LoadRewardedAd(adid);
                NeedRunAfterRewardAdClosed = true;
            };
            
        }
        /// <summary>
        /// 激励广告初始化
        /// </summary>
        public void addRewardedVideoId(string adid)
        {
            Debug.Log(TAG + "addRewardedVideoId " + adid);
            MaxSdkAndroid.LoadRewardedAd(adid);
        }
        IEnumerator AfterRewardAdClosed() {
            // The 0.25-second wait lets a reward event that arrives after the hide event still set
            // needRewardWhenVideoClose before it is read.
            yield return new WaitForSeconds(0.25f);
            Debug.Log(TAG + "RewardBasedVideoAd.Instance.AfterRewardAdClosed");
            if (needRewardWhenVideoClose)
            {
                this.onAdsFinish();
            }
            else
            {
                // Closing before the reward or failing to display calls the fail delegate, which
                // may be null and is then skipped.
                onAdsFail();
            }
        }
        IEnumerator loadRewardedVideoDelay(float time, string adid)
        {
            yield return new WaitForSeconds(time);
            MaxSdkAndroid.LoadRewardedAd(adid);
        }

        /// <summary>
        /// 判断是否激励视频广告,在获取到相应的"OnAdLoaded"才能进行使用
        /// </summary>
        /// <returns></returns>
        public bool isRewardedVideoValid(string adid)
        {
            return MaxSdkAndroid.IsRewardedAdReady(adid);
        }
        /// <summary>
        /// 广告完成反馈
        /// </summary>
        /// <param name="adsFinishDelegate"></param>
        /// <param name="adsFailDelegate"></param>
        public void rewardedVideo(string adid,System.Action onAdsFinishDelegate, System.Action onAdsFailDelegate = null)
        {
            // Cleared first so a reward from an earlier video cannot mark this one as finished.
            needRewardWhenVideoClose = false;
            this.onAdsFinishDelegate = onAdsFinishDelegate;
            this.onAdsFailDelegate = onAdsFailDelegate;
            // If no video is ready nothing is shown and neither delegate will run, so callers
            // check isRewardedVideoValid first, as AdCtrl does.
            if (isRewardedVideoValid(adid))
            {
                MaxSdkAndroid.ShowRewardedAd(adid);
            }
        }

        #endregion
        /// <summary>
        /// Only raises a flag; the delegate runs in the next Update.
        /// </summary>
        public void onAdsFinish()
        {
            needRunOnAdsFinish = true;
        }
        public void onAdsFail()
        {
            needRunOnAdsFail = true;
        }

        #endregion

        public static long getTimestamp()
        {
            // Milliseconds since the Unix epoch in UTC.
            return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
        }
    }
}
