/*
 * Checks the reward and currency arithmetic in RewardCtrl, the money strings shared by CircleMoney
 * and MoneyEffect, and those two components' text, icon and animation. Wallet writes cash and
 * currency straight into PlayerPrefs under LuckyDogSDK's keys, so RewardCtrl reads them as if a
 * balance refresh had stored them. Icons gives GeneralFunction a coin sprite at index 0 and a cash
 * sprite at index 1, and the money type passed to each component is expected to pick the sprite at
 * that index. Timed behaviour is advanced with TestGame.Run and Host.Frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoneyTests
{
    /// <summary>The wallet as LuckyDogSDK caches it.</summary>
    static void Wallet(string cash, string currency)
    {
        PlayerPrefs.SetString(LuckyDogSDK.KeyLocalLuckyDogCash, cash);
        PlayerPrefs.SetString(LuckyDogSDK.KeyLocalLuckyDogCurrencyFlag, currency);
    }

    static Sprite[] Icons()
    {
        GeneralFunction icons = new GameObject("GeneralFunction").AddComponent<GeneralFunction>();
        // Index 0 is the coin icon and index 1 the cash icon.
        icons.moneyTextSprs = new[] { new Sprite { name = "coin" }, new Sprite { name = "cash" } };
        return icons.moneyTextSprs;
    }

    [Fact]
    public void ANewLevelUnderItsThresholdPaysColumnZero()
    {
        Wallet("1", "$");
        // Level 5 is above the best level 4, so it is new; with $1 in the wallet it should pay 0.5
        // with reward type 1.
        PlayerPrefs.SetInt("MaxLevel", 4);

        Assert.Equal(0.5f, RewardCtrl.GetLevelReward(5, out int rewardType));
        Assert.Equal(1, rewardType);
    }

    [Fact]
    public void APlayedLevelOrAWalletAtItsThresholdPaysNothingWithTypeTwoOrThree()
    {
        Wallet("1", "$");
        PlayerPrefs.SetInt("MaxLevel", 50);
        // Level 30 is at or below the best level 50, so it has been played: nothing paid, type 2.
        Assert.Equal(0f, RewardCtrl.GetLevelReward(30, out int rewardType));
        Assert.Equal(2, rewardType);
        // Level 32, also below the best level, is expected to give type 3 instead of 2 with the
        // same $1 wallet.
        Assert.Equal(0f, RewardCtrl.GetLevelReward(32, out rewardType));
        Assert.Equal(3, rewardType);

        // With a best level of 0, level 2 still pays nothing with type 2.
        PlayerPrefs.SetInt("MaxLevel", 0);
        Assert.Equal(0f, RewardCtrl.GetLevelReward(2, out rewardType));
        Assert.Equal(2, rewardType);
    }

    [Fact]
    public void TheRestGoldIsWhatIsLeftOfEightDollars()
    {
        Wallet("1", "$");
        // 8 minus the $1 cash gives 7; a $9 wallet is over eight and gives -1.
        Assert.Equal(7f, RewardCtrl.GetRestGold());
        Wallet("9", "$");
        Assert.Equal(-1f, RewardCtrl.GetRestGold());
    }

    [Fact]
    public void SplitGoldGivesCoinSizesWithTheRemainderInTheFirst()
    {
        Assert.Equal(new[] { 1, 1, 1 }, RewardCtrl.GetSplitGold(1f, 3));
        Assert.Equal(new[] { 0, 1, 1 }, RewardCtrl.GetSplitGold(1.2f, 3));
        Assert.Equal(new[] { 6 }, RewardCtrl.GetSplitGold(0.001f, 1));
    }

    [Fact]
    public void CurrenciesMapToMoneyTypesFlagsAndRates()
    {
        // Real, euro and rupee map to types 2, 1 and 3; won and null fall back to type 0 and the
        // dollar flag.
        Assert.Equal(2, RewardCtrl.GetMoneyType("R$"));
        Assert.Equal(1, RewardCtrl.GetMoneyType("€"));
        Assert.Equal(3, RewardCtrl.GetMoneyType("₹"));
        Assert.Equal(0, RewardCtrl.GetMoneyType("₩"));
        Assert.Equal(0, RewardCtrl.GetMoneyType(null));
        Assert.Equal("₹", RewardCtrl.GetMoneyFlag("₹"));
        Assert.Equal("$", RewardCtrl.GetMoneyFlag("₩"));
        // Ten dollars in type 2 is 37.6, a rate of 3.76 per dollar.
        Assert.Equal(37.6f, RewardCtrl.GetLocalMoney(10, 2), 3);

        // With 11750.3 in won, GetMoneyK gives 1175.03, a tenth of the cash, and GetMyMoneyUS
        // gives about 10 dollars.
        Wallet("11750.3", "₩");
        Assert.Equal(0, RewardCtrl.GetMoneyType());
        Assert.Equal("$", RewardCtrl.GetMoneyFlag());
        Assert.Equal(1175.03f, RewardCtrl.GetMoneyK());
        Assert.Equal(10f, RewardCtrl.GetMyMoneyUS(), 3);

        // 8.9 in euro is also expected to come to about 10 dollars, within three decimals.
        Wallet("8.9", "€");
        Assert.Equal("€", RewardCtrl.GetMoneyFlag());
        Assert.Equal(10f, RewardCtrl.GetMyMoneyUS(), 3);
        Wallet("0", "$");
    }

    [Fact]
    public void TheMoneyStringsDecimalsShrinkAsTheAmountGrows()
    {
        // Both formatters must agree: 1234.5 shows as 1235, 150.25 as 150.3, 50 and 5 with two
        // decimals, 0.005 with three, and zero as 0.00.
        foreach (Func<float, string> moneyStr in new Func<float, string>[] { CircleMoney.GetMoneyStr, MoneyEffect.GetMoneyStr })
        {
            Assert.Equal("1235", moneyStr(1234.5f));
            Assert.Equal("150.3", moneyStr(150.25f));
            Assert.Equal("50.00", moneyStr(50f));
            Assert.Equal("5.00", moneyStr(5f));
            Assert.Equal("0.005", moneyStr(0.005f));
            Assert.Equal("0.00", moneyStr(0f));
        }
    }

    [Fact]
    public void TheCounterShowsItsMoneyAndCountsUpInTenSteps()
    {
        Sprite[] icons = Icons();
        GameObject counter = new GameObject("CircleMoney");
        CircleMoney circle = counter.AddComponent<CircleMoney>();
        Text text = circle.moneyText = counter.AddComponent<Text>();
        Image image = circle.moneyImage = counter.AddComponent<Image>();
        // One host frame lets the counter start before it is used.
        TestGame.Run(0.02f);

        // Type 1 shows the cash icon.
        circle.UpdateUI(5, 1);
        Assert.Equal("5.00", text.text);
        Assert.Same(icons[1], image.sprite);

        // Adding 1 with type 0 switches to the coin icon and counts up a tenth at a time: 5.10 at
        // once, 5.40 after three frames of 0.03 s, 6.00 once the count is done.
        circle.AddMoney(1, 0);
        Assert.Same(icons[0], image.sprite);
        Assert.Equal("5.10", text.text);
        for (int frame = 0; frame < 3; frame++)
        {
            Host.Frame(0.03f);
        }
        Assert.Equal("5.40", text.text);
        TestGame.Run(0.3f);
        Assert.Equal("6.00", text.text);

        // After Clear the counter counts from zero, so adding 2 ends at 2.00.
        circle.Clear();
        circle.AddMoney(2, 0);
        TestGame.Run(0.4f);
        Assert.Equal("2.00", text.text);
    }

    static (MoneyEffect, Text, Image) Effect(Transform target)
    {
        GameObject gameObject = new GameObject("MoneyEffect");
        // The effect's animations play on this Animator.
        gameObject.AddComponent<Animator>();
        MoneyEffect effect = gameObject.AddComponent<MoneyEffect>();
        effect.targetObj = target;
        Text text = effect.moneyText = gameObject.AddComponent<Text>();
        Image image = effect.moneyImage = gameObject.AddComponent<Image>();
        TestGame.Run(0.02f);
        return (effect, text, image);
    }

    [Fact]
    public void TheGetMoneyEffectShowsTheAmountAndPlaysItsAnimation()
    {
        Sprite[] icons = Icons();
        var (effect, text, image) = Effect(null);

        // Type 1 shows the cash icon and plays MoneyMove.
        string output = TestGame.Capture(() => effect.ShowGetMoneyEffect(0.3f, 1));

        Assert.Contains("[renderer] MoneyEffect plays MoneyMove", output);
        Assert.Equal("0.30", text.text);
        Assert.Same(icons[1], image.sprite);
    }

    [Fact]
    public void TheFlyEffectMovesToItsTargetAfterItsDelayThenHidesAndReturns()
    {
        Sprite[] icons = Icons();
        Transform target = new GameObject("Target").transform;
        target.localPosition = new Vector3(100, 50, 0);
        var (effect, text, image) = Effect(target);
        // Kept to check that the fly effect returns to where it started.
        Vector3 start = effect.transform.localPosition;

        // ShowFlyEffect takes no type and shows the coin icon.
        string output = TestGame.Capture(() => effect.ShowFlyEffect(12.5f));
        Assert.Contains("[renderer] MoneyEffect plays Money", output);
        Assert.Equal("12.50", text.text);
        Assert.Same(icons[0], image.sprite);

        // Still at the start after 1.1 s, at the target after 2.1 s and still shown, then hidden
        // and back at the start after 3.3 s.
        TestGame.Run(1.1f);
        Assert.Equal(start, effect.transform.localPosition);
        TestGame.Run(1f);
        Assert.Equal(target.localPosition, effect.transform.localPosition);
        Assert.True(effect.gameObject.activeSelf);
        TestGame.Run(1.2f);
        Assert.False(effect.gameObject.activeSelf);
        Assert.Equal(start, effect.transform.localPosition);
    }
}
