using System.Linq;
using CommonCode;
using com.evsaza.companysdk.luckydogsdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests
{
    static int Count(string output, string text)
    {
        return output.Split('\n').Count(line => line.Contains(text));
    }

    [Fact]
    public void EveryThirdWinDialogOpensTheWalletAndTheOthersAnInterstitialThatRunsFinish()
    {
        TestGame.Start();
        int finished = 0;

        string output = TestGame.Capture(() =>
        {
            for (int i = 0; i < 6; i++)
            {
                Assert.True(AdCtrl.instance.HandleAdInWinDialog(() => finished++));
                TestGame.Run(0.1f);
            }
        });

        Assert.Equal(2, Count(output, "[lucky dog] the wallet page opens"));
        Assert.Equal(4, Count(output, "[ad network] interstitial shown"));
        Assert.Equal(4, Count(output, "operation=f000 object=YOUR_INTERSTITIAL_AD_UNIT_ID tab= entrance=2"));
        Assert.Equal(4, finished);
    }

    [Fact]
    public void WithTheWalletNotReadyEveryWinDialogShowsAnInterstitial()
    {
        TestGame.Start();
        GG0LuckyDogSDK.Ready = false;
        try
        {
            string output = TestGame.Capture(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    AdCtrl.instance.HandleAdInWinDialog();
                    TestGame.Run(0.1f);
                }
            });

            Assert.Equal(3, Count(output, "[ad network] interstitial shown"));
            Assert.DoesNotContain("wallet", output);
        }
        finally
        {
            GG0LuckyDogSDK.Ready = true;
        }
    }

    [Fact]
    public void AContinueVideoWatchedToTheEndRunsFinish()
    {
        TestGame.Start();
        bool finished = false;

        AdCtrl.instance.ShowContinueAds(() => finished = true);
        TestGame.Run(0.2f);
        Assert.False(finished);
        TestGame.Run(0.2f);

        Assert.True(finished);
    }

    [Fact]
    public void AContinueVideoClosedEarlyWithdrawsTheOffer()
    {
        TestGame.Start();
        GameObject offer = new GameObject("ContinueOffer");
        new GameObject("GamePlayManager").AddComponent<GamePlayManager>().continueAdsPanel = offer;
        bool finished = false;
        MaxSdkAndroid.ClosedEarly = true;
        try
        {
            AdCtrl.instance.ShowContinueAds(() => finished = true);
            TestGame.Run(0.5f);
        }
        finally
        {
            MaxSdkAndroid.ClosedEarly = false;
        }

        Assert.False(finished);
        Assert.False(offer.activeSelf);
    }

    [Fact]
    public void WithNoVideoReadyTheToastSaysSoForOneAndAHalfSeconds()
    {
        TestGame.Start();
        Text message = new GameObject("ToastText").AddComponent<Text>();
        new GameObject("Toast").AddComponent<Toast>().text = message;
        MaxSdkAndroid.NoFill = true;
        try
        {
            AdCtrl.instance.ShowContinueAds(() => { });
            TestGame.Run(0.5f);

            AdCtrl.instance.ShowContinueAds(() => { });

            Assert.Equal("Sorry.no videos.Please try later.", message.text);
            TestGame.Run(1.4f);
            Assert.True(message.gameObject.activeSelf);
            TestGame.Run(0.2f);
            Assert.False(message.gameObject.activeSelf);
        }
        finally
        {
            MaxSdkAndroid.NoFill = false;
            TestGame.Run(6.5f);
        }
        Assert.True(AdsManager.instance.isRewardedVideoValid(AdsHelper.ADMOB_REWARDVIDEO_ID));
    }

    [Fact]
    public void AFailedLoadIsReportedAndTriedAgainSixSecondsLaterAndMeanwhileTheWinDialogStillFinishes()
    {
        TestGame.Start();
        string id = AdsHelper.ADMOB_INTERSTITIAL_ID;
        MaxSdkAndroid.NoFill = true;
        bool finished = false;

        string output = TestGame.Capture(() =>
        {
            AdCtrl.instance.ShowDynamicAd();
            AdCtrl.instance.ShowDynamicAd(() => finished = true);
            TestGame.Run(0.1f);
        });
        MaxSdkAndroid.NoFill = false;

        Assert.Contains($"operation=ad_requst_re object={id} tab= entrance=2 related=50 adid=-1", output);
        Assert.True(finished);
        TestGame.Run(5.8f);
        Assert.False(AdsManager.instance.isInterstitialValid(id));
        TestGame.Run(0.2f);
        Assert.True(AdsManager.instance.isInterstitialValid(id));
    }

    [Fact]
    public void TheBannerShowsAndHides()
    {
        TestGame.Start();

        string output = TestGame.Capture(() =>
        {
            AdCtrl.instance.ShowBannerAd(true);
            Assert.True(AdsManager.instance.IsBannerVisiable);
            AdCtrl.instance.ShowBannerAd(false);
        });

        Assert.Contains("[ad network] banner shown YOUR_BANNER_AD_UNIT_ID", output);
        Assert.Contains("[ad network] banner hidden YOUR_BANNER_AD_UNIT_ID", output);
        Assert.False(AdsManager.instance.IsBannerVisiable);
    }

    [Fact]
    public void TheDelayedBannerChangeWaitsForItsDelay()
    {
        TestGame.Start();
        AdCtrl.instance.ShowBannerAd(false);

        AdsManager.instance.StartCoroutine(AdsManager.instance.setBannerVisiableDelay(1f, true));
        TestGame.Run(0.9f);
        Assert.False(AdsManager.instance.IsBannerVisiable);
        TestGame.Run(0.2f);

        Assert.True(AdsManager.instance.IsBannerVisiable);
        AdCtrl.instance.ShowBannerAd(false);
    }

    [Fact]
    public void NothingShowsBeforeTheBannerLoads()
    {
        TestGame.Start();
        AdsManager withoutBanner = new GameObject("AdsManagerWithoutBanner").AddComponent<AdsManager>();

        string output = TestGame.Capture(() => withoutBanner.setBannerVisiable(true));

        Assert.Equal("", output);
        Assert.False(withoutBanner.IsBannerVisiable);
        Object.Destroy(withoutBanner.gameObject);
    }

    [Fact]
    public void NoAdsAndVipTurnTheStaticAndDynamicAdsOff()
    {
        TestGame.Start();
        AdCtrl ads = AdCtrl.instance;
        Assert.False(ads.IsNoAds());
        Assert.True(ads.IsStaticAdValid());
        Assert.True(ads.IsDynamicAdValid());
        try
        {
            ads.bNoAds = true;
            Assert.True(ads.IsNoAds());
            Assert.False(ads.IsStaticAdValid());
            Assert.False(ads.IsDynamicAdValid());
            ads.bNoAds = false;
            ads.bVip = true;
            Assert.True(ads.IsNoAds());
            Assert.False(ads.IsStaticAdValid());
            Assert.False(ads.IsDynamicAdValid());
        }
        finally
        {
            ads.bNoAds = ads.bVip = false;
        }
    }
}
