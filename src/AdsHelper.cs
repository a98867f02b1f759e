using UnityEngine;

public class AdsHelper
{
    // IMPORTANT: ENTER YOUR OWN ADMOB BANNER AND INTERSTITIAL AD UNIT IDS :
    public static string ADMOB_APP_ID = "YOUR_SDK_KEY";
    public static string ADMOB_BANNER_ID = "YOUR_BANNER_AD_UNIT_ID";
    public static string ADMOB_INTERSTITIAL_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public static string ADMOB_BACK_UP_INTERSTITIAL_ID = "ca-app-pub-3940256099942544/1033173712";
    public static string ADMOB_STATIC_INTERSTITIAL_ID = "ca-app-pub-3940256099942544/1033173712";
    public static string ADMOB_REWARDVIDEO_ID = "YOUR_REWARDED_AD_UNIT_ID";
    // IMPORTANT: ENTER PLACEMENT ID FOR FB NATIVE ADS
    public static string ADMOB_NATIVE_ADS_ID = "ca-app-pub-3940256099942544/2247696110";
    public static string FB_NATIVE_ADS_ID = "YOUR_PLACEMENT_ID";
    // IMPORTANT: ENTER FB APP ID
    public static string FB_APP_ID = "YOUR_FB_APP_ID";
}
