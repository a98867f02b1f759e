/*
 * Base class for the game's ad controllers: subclasses say whether static and dynamic ads may show
 * and how to show them, and HandleAdInWinDialog picks what to show after a win.
 */
using UnityEngine;


public abstract class AdsControllerInGame : MonoBehaviour
{
    public static long cdTime = 120;

    private static long lastAdsShowTime = -1;
    public static bool bFirst = true;
    public abstract bool IsStaticAdValid();
    public abstract void ShowStaticAd();
    public abstract bool IsDynamicAdValid();
    public abstract void ShowDynamicAd(System.Action finish = null);
    public void OnGameBegin()
    {
        lastAdsShowTime = GetTimestamp() / 1000;
    }
    int iHandAdCount = 0;
    public bool HandleAdInWinDialog(System.Action finish = null)
    {
        iHandAdCount++;
        // Every third call (3, 6, 9, …) opens the LuckyDog detail instead of an ad when that SDK
        // is ready, and finish is not called; if it is not ready, that call falls through to the
        // ad path.
        if (iHandAdCount % 3 == 0 && CompanySDKInterfacesLuckyDog.IsSDKReady())
        {
           
            CompanySDKInterfacesLuckyDog.OpenDetail();
           
            return true;
        }
        bool bShowDynamicAd = false;
        long thisTime = GetTimestamp() / 1000;
        bFirst = false;
        // Returns true only when a dynamic ad or the LuckyDog detail was shown; showing a static
        // ad still returns false.
        if (IsDynamicAdValid() )
        {
            ShowDynamicAd(finish);
            lastAdsShowTime = thisTime;
            bShowDynamicAd = true;
            return true;
        }
        else if (!bShowDynamicAd && IsStaticAdValid())
        {
            ShowStaticAd();
            lastAdsShowTime = thisTime;
        }
        return false;
    }
    public static long GetTimestamp()
    {
        return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
    }
}
