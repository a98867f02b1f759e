/*
 * Tests drive the LuckyDog wallet through GG0LuckyDogSDK's static fields and through
 * UnityPlayer.UnitySendMessage calls to the LuckyDogSDK object, then check what LuckyDogSDK caches
 * and which callbacks run. Each test starts the game through TestGame.Start and runs host frames
 * so queued answers reach their callbacks. These statics are shared by all later tests, so every
 * test that changes them puts back Ready or the default wallet ("0", 0, "$", "us"), most in a
 * finally block.
 */
using System.Globalization;
using com.evsaza.companysdk.luckydogsdk;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class LuckyDogTests
{
    /// <summary>
    /// Cash is passed as text, and the tests also pass null and "-1" to see which values are left
    /// uncached.
    /// </summary>
    static void Wallet(string cash, int coin, string currency, string country)
    {
        GG0LuckyDogSDK.Cash = cash;
        GG0LuckyDogSDK.Coin = coin;
        GG0LuckyDogSDK.CurrencyFlag = currency;
        GG0LuckyDogSDK.Country = country;
    }

    [Fact]
    public void TheWalletOpensOnlyWhenItsSdkIsReady()
    {
        TestGame.Start();

        string ready = TestGame.Capture(() => GameMain.s_Instance.OnShowLuckyDog());
        // Ready is set back before the asserts, so a failing assert cannot leave it false for
        // other tests.
        GG0LuckyDogSDK.Ready = false;
        string notReady = TestGame.Capture(() => GameMain.s_Instance.OnShowLuckyDog());
        GG0LuckyDogSDK.Ready = true;

        Assert.Contains("[lucky dog] the wallet page opens", ready);
        Assert.DoesNotContain("wallet", notReady);
    }

    [Fact]
    public void ABalanceRefreshCachesTheWalletAndRunsItsCallbackOnceAndTheStaticActionEachTime()
    {
        TestGame.Start();
        int once = 0, every = 0;
        Wallet("12.5", 30, "€", "fr");
        // The static action counts every refresh, while the callback given to UpdateUserInfo
        // should run only once.
        LuckyDogSDK.Instance.SetUpdateUserStaticAction(ok => every++);
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The wallet answers "12.5" whatever the device's locale, here one with a decimal comma.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        float cash;
        try
        {
            // A success adds 1 and a failure would add 100, so once == 1 shows one successful
            // call.
            LuckyDogSDK.Instance.UpdateUserInfo(ok => once += ok ? 1 : 100);
            TestGame.Run(0.1f);
            // A second finish message from the bridge should run the static action again, giving
            // every 2, but not the one-shot callback.
            UnityPlayer.UnitySendMessage("LuckyDogSDK", "OnUpdateUserInfoFinish", "1");
            TestGame.Run(0.1f);
            cash = LuckyDogSDK.Instance.GetCash();
        }
        finally
        {
            // Puts back the culture, clears the static action and resets the wallet whether or not
            // the refresh threw.
            CultureInfo.CurrentCulture = culture;
            LuckyDogSDK.Instance.SetUpdateUserStaticAction(null);
            Wallet("0", 0, "$", "us");
        }

        Assert.Equal(1, once);
        Assert.Equal(2, every);
        Assert.Equal(12.5f, cash);
        Assert.Equal(30, LuckyDogSDK.Instance.GetCoin());
        Assert.Equal("€", LuckyDogSDK.Instance.GetCurrencyFlag());
        // The country is expected upper-cased, fr becoming FR.
        Assert.Equal("FR", LuckyDogSDK.Instance.GetCountry());
    }

    [Fact]
    public void ValuesTheBridgeReportsAsNotReadyAreNotCachedAndTheDefaultsStand()
    {
        TestGame.Start();
        // With the cached keys deleted, values that are never cached show as the defaults: 0 cash,
        // "$" and "US".
        PlayerPrefs.DeleteKey(LuckyDogSDK.KeyLocalLuckyDogCash);
        PlayerPrefs.DeleteKey(LuckyDogSDK.KeyLocalLuckyDogCoin);
        PlayerPrefs.DeleteKey(LuckyDogSDK.KeyLocalLuckyDogCurrencyFlag);
        PlayerPrefs.DeleteKey(LuckyDogSDK.KeyLocalLuckyDogCountry);
        // Null cash, a negative coin and "-1" as currency, then "-1" for cash and coin with a null
        // currency; the asserts expect none of them to be cached.
        Wallet(null, -5, "-1", null);
        try
        {
            LuckyDogSDK.Instance.UpdateUserInfo();
            TestGame.Run(0.1f);
            Wallet("-1", -1, null, "-1");
            LuckyDogSDK.Instance.UpdateUserInfo();
            TestGame.Run(0.1f);
        }
        finally
        {
            Wallet("0", 0, "$", "us");
        }

        Assert.Equal(0f, LuckyDogSDK.Instance.GetCash());
        Assert.False(PlayerPrefs.HasKey(LuckyDogSDK.KeyLocalLuckyDogCoin));
        Assert.Equal("$", LuckyDogSDK.Instance.GetCurrencyFlag());
        Assert.Equal("US", LuckyDogSDK.Instance.GetCountry());
    }

    [Fact]
    public void ALaunchedEventRewardsOnlyWhenTheAnswerNamesAReward()
    {
        TestGame.Start();
        bool? success = null;
        LuckyDogSDK.RewardInCustomEvent reward = null;

        // Before the bridge answers, the callback is expected to have run with false and no
        // reward.
        LuckyDogSDK.Instance.LaunchEvent(7, (ok, r) => { success = ok; reward = r; });
        TestGame.Run(0.1f);
        Assert.False(success);
        Assert.Null(reward);

        // After this answer the callback should report success and a coin reward whose content is
        // "100".
        UnityPlayer.UnitySendMessage("LuckyDogSDK", "OnLaunchEventFinish", "1,5,100");
        TestGame.Run(0.1f);
        Assert.True(success);
        Assert.Equal(LuckyDogSDK.RewardInCustomEvent.RewardTypeCoin, reward.RewardType);
        Assert.Equal("100", reward.RewardContent);
    }

    [Fact]
    public void ASlotReachesTheWallet()
    {
        TestGame.Start();

        // The scene number passed to ShowSlot appears in the captured wallet line.
        string output = TestGame.Capture(() => CompanySDKInterfacesLuckyDog.ShowSlot(3));

        Assert.Contains("[lucky dog] slot of scene 3", output);
    }
}
