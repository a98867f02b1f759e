// Stand-in for the ad network's Unity plugin (MaxSdkBase, MaxSdkAndroid, MaxSdkCallbacks): a test network.
// A load fills at once unless NoFill is on; showing an ad uses it up; a rewarded ad pays its reward
// unless ClosedEarly is on. It makes no clicks: only a person on a real ad network does.
using System;
using System.Collections.Generic;

public class MaxSdkBase
{
    public enum BannerPosition
    {
        BottomCenter
    }

    /// <summary>
    /// Empty here, while the real plugin's Reward carries the reward's label and amount.
    /// </summary>
    public struct Reward
    {
    }

    protected static void InitCallbacks()
    {
        // The test network raises its events itself.
    }
}

public class MaxSdkAndroid : MaxSdkBase
{
    /// <summary>When on, every load fails with the error code NoFillErrorCode.</summary>
    public static bool NoFill;
    /// <summary>When on, a rewarded ad is closed before it pays.</summary>
    public static bool ClosedEarly;
    public const int NoFillErrorCode = 204;

    static readonly HashSet<string> readyInterstitials = new HashSet<string>();
    static readonly HashSet<string> readyRewardedAds = new HashSet<string>();

    public static void SetSdkKey(string sdkKey)
    {
        Console.WriteLine("[ad network] sdk key " + sdkKey);
    }

    public static void InitializeSdk()
    {
        Console.WriteLine("[ad network] initialized");
    }

    /// <summary>
    /// The load or load-failed event is raised at once, inside this call; the real plugin reports
    /// the outcome later, asynchronously.
    /// </summary>
    public static void CreateBanner(string adUnitIdentifier, BannerPosition bannerPosition)
    {
        if (NoFill)
        {
            MaxSdkCallbacks.BannerLoadFailed(adUnitIdentifier, NoFillErrorCode);
        }
        else
        {
            MaxSdkCallbacks.BannerLoaded(adUnitIdentifier);
        }
    }

    public static void ShowBanner(string adUnitIdentifier)
    {
        Console.WriteLine("[ad network] banner shown " + adUnitIdentifier);
    }

    public static void HideBanner(string adUnitIdentifier)
    {
        Console.WriteLine("[ad network] banner hidden " + adUnitIdentifier);
    }

    public static void LoadInterstitial(string adUnitIdentifier)
    {
        if (NoFill)
        {
            MaxSdkCallbacks.InterstitialLoadFailed(adUnitIdentifier, NoFillErrorCode);
            return;
        }
        readyInterstitials.Add(adUnitIdentifier);
        MaxSdkCallbacks.InterstitialLoaded(adUnitIdentifier);
    }

    public static bool IsInterstitialReady(string adUnitIdentifier)
    {
        return readyInterstitials.Contains(adUnitIdentifier);
    }

    /// <summary>
    /// Takes the ad out of the ready set and raises the hidden event even when none was loaded; the
    /// real plugin shows nothing for an ad unit that is not ready.
    /// </summary>
    public static void ShowInterstitial(string adUnitIdentifier)
    {
        readyInterstitials.Remove(adUnitIdentifier);
        Console.WriteLine("[ad network] interstitial shown " + adUnitIdentifier);
        MaxSdkCallbacks.InterstitialHidden(adUnitIdentifier);
    }

    public static void LoadRewardedAd(string adUnitIdentifier)
    {
        if (NoFill)
        {
            MaxSdkCallbacks.RewardedAdLoadFailed(adUnitIdentifier, NoFillErrorCode);
            return;
        }
        readyRewardedAds.Add(adUnitIdentifier);
        MaxSdkCallbacks.RewardedAdLoaded(adUnitIdentifier);
    }

    public static bool IsRewardedAdReady(string adUnitIdentifier)
    {
        return readyRewardedAds.Contains(adUnitIdentifier);
    }

    /// <summary>
    /// All of displayed, reward (unless ClosedEarly) and hidden fire within this one call, in that
    /// order; with the real plugin they arrive later, as the player watches and closes the ad.
    /// </summary>
    public static void ShowRewardedAd(string adUnitIdentifier)
    {
        readyRewardedAds.Remove(adUnitIdentifier);
        Console.WriteLine("[ad network] rewarded ad shown " + adUnitIdentifier);
        MaxSdkCallbacks.RewardedAdDisplayed(adUnitIdentifier);
        if (!ClosedEarly)
        {
            MaxSdkCallbacks.RewardedAdReceivedReward(adUnitIdentifier, new Reward());
        }
        MaxSdkCallbacks.RewardedAdHidden(adUnitIdentifier);
    }
}

public static class MaxSdkCallbacks
{
    public static event Action<string> OnBannerAdLoadedEvent;
    public static event Action<string, int> OnBannerAdLoadFailedEvent;
    public static event Action<string> OnBannerAdClickedEvent;

    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string, int> OnInterstitialLoadFailedEvent;
    public static event Action<string> OnInterstitialHiddenEvent;
    public static event Action<string, int> OnInterstitialAdFailedToDisplayEvent;
    public static event Action<string> OnInterstitialClickedEvent;

    public static event Action<string> OnRewardedAdLoadedEvent;
    public static event Action<string, int> OnRewardedAdLoadFailedEvent;
    public static event Action<string> OnRewardedAdDisplayedEvent;
    public static event Action<string> OnRewardedAdClickedEvent;
    public static event Action<string> OnRewardedAdHiddenEvent;
    public static event Action<string, MaxSdkBase.Reward> OnRewardedAdReceivedRewardEvent;
    public static event Action<string, int> OnRewardedAdFailedToDisplayEvent;

    internal static void BannerLoaded(string adUnitId) => OnBannerAdLoadedEvent?.Invoke(adUnitId);
    internal static void BannerLoadFailed(string adUnitId, int errorCode) => OnBannerAdLoadFailedEvent?.Invoke(adUnitId, errorCode);
    internal static void InterstitialLoaded(string adUnitId) => OnInterstitialLoadedEvent?.Invoke(adUnitId);
    internal static void InterstitialLoadFailed(string adUnitId, int errorCode) => OnInterstitialLoadFailedEvent?.Invoke(adUnitId, errorCode);
    internal static void InterstitialHidden(string adUnitId) => OnInterstitialHiddenEvent?.Invoke(adUnitId);
    internal static void RewardedAdLoaded(string adUnitId) => OnRewardedAdLoadedEvent?.Invoke(adUnitId);
    internal static void RewardedAdLoadFailed(string adUnitId, int errorCode) => OnRewardedAdLoadFailedEvent?.Invoke(adUnitId, errorCode);
    internal static void RewardedAdDisplayed(string adUnitId) => OnRewardedAdDisplayedEvent?.Invoke(adUnitId);
    internal static void RewardedAdReceivedReward(string adUnitId, MaxSdkBase.Reward reward) => OnRewardedAdReceivedRewardEvent?.Invoke(adUnitId, reward);
    internal static void RewardedAdHidden(string adUnitId) => OnRewardedAdHiddenEvent?.Invoke(adUnitId);
}
