using System.Collections.Generic;
using System.Threading;
using com.evsaza.companysdk.abtest;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    const string LocalData = "GameGG0RemoteConfig.LocalData.";

    static Dictionary<string, object> Defaults()
    {
        return new Dictionary<string, object> { ["speed"] = 3, ["mode"] = "easy" };
    }

    [Fact]
    public void AnABTestFetchesAfterThreeSecondsAndKeepsTheConfigValuesOfTheDefaultKeys()
    {
        TestGame.Start();
        GG0ABTestManager.Config["speed"] = "7";
        PlayerPrefs.SetString(LocalData + "mode", "hard");
        bool? fetched = null;

        string output = TestGame.Capture(() =>
        {
            ABTestManager.Instance.Init(1, 2, new List<int> { 5, 6 }, Defaults(), ok => fetched = ok);
            TestGame.Run(2.9f);
            Assert.Null(fetched);
            TestGame.Run(0.2f);
        });

        Assert.Contains("[ab test] fetch sids=5,6 user type=0 channel=organic", output);
        Assert.True(fetched);
        Assert.Equal(7, ABTestManager.Instance.GetIntValue("speed"));
        Assert.Equal("easy", ABTestManager.Instance.GetStringValue("mode"));
    }

    [Fact]
    public void AFetchAnsweredWithAnotherStatusKeepsTheLocalValues()
    {
        TestGame.Start();
        GG0ABTestManager.Config["speed"] = "7";
        PlayerPrefs.SetString(LocalData + "speed", "9");
        bool? fetched = null;
        ABTestManager.Instance.Init(1, 2, new List<int> { 5 }, Defaults(), ok => fetched = ok);

        ABTestManager.Instance.OnFetchFinish("0");

        Assert.False(fetched);
        Assert.Equal(9, ABTestManager.Instance.GetIntValue("speed"));
        TestGame.Run(3.1f);
    }

    static Dictionary<string, string> Items()
    {
        return new Dictionary<string, string> { ["price1"] = "monthly", ["price2"] = "yearly" };
    }

    [Fact]
    public void SubscriptionsRunUnpaidThroughTheBilling()
    {
        TestGame.Start();
        bool queried = false;
        string token = null;

        string output = TestGame.Capture(() =>
        {
            SubsManager.instance.Init("public key", Items());
            SubsManager.instance.PrepareSubscribe(2);
            SubsManager.instance.QueryAllSubsPurchases(() => queried = true);
            SubsManager.instance.Subs("yearly", t => token = t);
            TestGame.Run(0.1f);
            SubsManager.instance.QuitSubscribe();
        });

        Assert.Contains("[billing] init", output);
        Assert.Contains("SubsManager PrepareSubscribeFinish", output);
        Assert.True(queried);
        Assert.Contains("[billing] buy item 1", output);
        Assert.Null(token);
        Assert.False(SubsManager.instance.DidSubValid("monthly"));
        Assert.False(SubsManager.instance.DidSubValid("yearly"));
        Assert.Contains("[billing] quit", output);
    }

    [Fact]
    public void APaidSubscriptionStaysValidUntilAQuerySucceeds()
    {
        TestGame.Start();
        SubsManager.instance.Init("public key", Items());
        string token = null;
        bool failed = false;

        SubsManager.instance.Subs("monthly", t => token = t);
        SubsManager.instance.OnSubsFinish("OK,token-1");
        Assert.Equal("token-1", token);
        Assert.True(SubsManager.instance.DidSubValid("monthly"));

        SubsManager.instance.QueryAllSubsPurchases(null, () => failed = true);
        SubsManager.instance.OnQueryAllSubsPurchasesFinish("0");
        Assert.True(failed);
        Assert.True(SubsManager.instance.DidSubValid("monthly"));
        TestGame.Run(0.1f);
        Assert.False(SubsManager.instance.DidSubValid("monthly"));
    }

    [Fact]
    public void RemoteConfigStartsFetchesActivatesAndCallsBackOnce()
    {
        GameFirebaseRemoteConfig config = new GameObject("RemoteConfig").AddComponent<GameFirebaseRemoteConfig>();
        int calls = 0;

        string output = TestGame.Capture(() => Host.Frame(0.02f), "Remote data loaded and ready");
        config.init(() => calls++);

        Assert.Contains("Remote data loaded and ready", output);
        Assert.True(config.isFirebaseInitialized);
        Assert.True(SpinWait.SpinUntil(() => calls == 1, 5000));
        Thread.Sleep(100);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void TheOtherBridgeCallsReachTheNativeSide()
    {
        GG0ABTestManager.Config["level"] = "4";
        new GameObject("FetchCallback");

        string output = TestGame.Capture(() =>
        {
            CompanySDKInterfaces.Statistics.Upload101Statistics(101, "click", "star", "menu", "tab1", true);
            CompanySDKInterfaces.Statistics.Upload59Statistics(59, new List<string> { "a", "b", "c" }, "buy", 1, "shop", "top", "x", "note", "sub", "tab2");
            CompanySDKInterfaces.Statistics.EnableLog(true);
            CompanySDKInterfaces.BuySDK.SetDebugMode();
            CompanySDKInterfaces.BuySDK.AFStaitistic("level", "3", "complete");
            CompanySDKInterfaces.BuySDK.SetAFDebugLog(false);
            CompanySDKInterfaces.ABTest.Fectch("FetchCallback", "OnFetchFinish", new[] { 9 });
            CompanySDKInterfaces.ABTest.EnableLog(true);
            new CompanySDKInterfaces.Subscription().EnableLog(true);
        });

        Assert.Contains("[statistics] 101 fun=101 operation=click object=star entrance=menu tab=tab1 success=True", output);
        Assert.Contains("[statistics] 59 fun=59 object=a#b#c operation=buy result=1 entrance=shop", output);
        Assert.Contains("[statistics] log on", output);
        Assert.Contains("[buy channel] debug mode", output);
        Assert.Contains("[buy channel] event level=3 type=complete", output);
        Assert.Contains("[buy channel] debug log off", output);
        Assert.Contains("[ab test] fetch sids=9", output);
        Assert.Contains("[ab test] log on", output);
        Assert.Contains("[billing] log on", output);
        Assert.True(CompanySDKInterfaces.ABTest.CanReadCfgValue());
        Assert.Equal(4, CompanySDKInterfaces.ABTest.GetIntCfgValue("level"));
    }
}
