/*
 * Checks what GameMain prints and starts by capturing console output while the host loop runs
 * frames: statistics, the buy channel, lucky dog, user info and the three ads. Each test calls
 * TestGame.Start first, which creates GameMain only once and caches what it printed. Later tests
 * therefore share the started singletons and see only the output of their own captured actions.
 */
using System.Threading;
using CommonCode;
using UnityEngine;
using Xunit;

public class StartupTests
{
    [Fact]
    public void GameMainStartsTheServicesAndLoadsTheAds()
    {
        // Returns the cached start output, so these checks hold whichever test runs first.
        string output = TestGame.Start();

        Assert.Contains("[statistics] init", output);
        Assert.Contains("[statistics] 19 user=new channel=200", output);
        Assert.Contains("[buy channel] init fun=1960", output);
        Assert.Contains("[lucky dog] init", output);
        Assert.Contains("103 fun=1963 operation=knife_enter", output);
        Assert.Contains("OnUpdateUserInfoFinish 1", output);
        Assert.Contains("AdsManager bannerView.OnAdLoaded", output);
        Assert.Contains("AdsManager RewardBasedVideoAd.Instance.OnAdLoaded", output);
        Assert.Contains("AdsManager interstitial.OnAdLoaded", output);
        Assert.Contains("105 fun=475 operation=ad_requst_re object=YOUR_INTERSTITIAL_AD_UNIT_ID tab= entrance=2 related=50 adid=1", output);
        Assert.True(AdsManager.instance.isBannerValid());
        Assert.NotNull(AdCtrl.instance);
    }

    [Fact]
    public void ASecondGameMainDestroysItselfBeforeStartingTheServices()
    {
        TestGame.Start();

        // A GameMain already exists here, and Capture collects only what this second start prints.
        string output = TestGame.Capture(() => new GameObject("SecondGameMain").AddComponent<GameMain>());

        Assert.Null(GameObject.Find("SecondGameMain"));
        Assert.DoesNotContain("[statistics]", output);
    }

    [Fact]
    public void Protocol19IsReportedAgainOnlyAfterEightHours()
    {
        TestGame.Start();
        PlayerPrefs.SetInt("CompanySDK.LastUpload19Time", 0);

        // The saved time was just zeroed, so the first 61 seconds of half-second frames are
        // overdue; the second run follows within eight hours.
        string overdue = TestGame.Capture(() => TestGame.Run(61, 0.5f));
        string recent = TestGame.Capture(() => TestGame.Run(61, 0.5f));

        Assert.Single(overdue.Split('\n'), line => line.Contains("[statistics] 19 "));
        Assert.DoesNotContain("[statistics] 19 ", recent);
    }

    [Fact]
    public void FocusLostAfterASecondReportsTheSecondsAndMoney()
    {
        TestGame.Start();

        string output = TestGame.Capture(() =>
        {
            Host.Focus(true);
            TestGame.Run(0.1f);
            // Real time passes here, since a focus lost within a second reports nothing.
            Thread.Sleep(1100);
            Host.Focus(false);
        });

        Assert.Contains("OnUpdateUserInfoFinish 1", output);
        Assert.Matches(@"103 fun=1963 operation=knife_quit object=1 tab=\d+\.\d entrance=", output);
    }

    [Fact]
    public void FocusLostWithinASecondReportsNothing()
    {
        TestGame.Start();

        string output = TestGame.Capture(() =>
        {
            Host.Focus(true);
            // Focus is lost at once, well under a second after it was gained.
            Host.Focus(false);
        });

        Assert.DoesNotContain("knife_quit", output);
    }
}
