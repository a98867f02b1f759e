/*
 * Keeps a single persistent instance that loads prop data and sets up third-party SDKs at startup.
 * Awake keeps the first instance across scene loads and destroys any later duplicate before it
 * initializes anything. Focus changes drive a shared tick timestamp. Gaining focus stamps the
 * current time. Losing focus reads the seconds elapsed since that stamp and uploads them together
 * with the player's current money.
 */
using UnityEngine;

public class GameMain : MonoBehaviour
{
     public static GameMain s_Instance;

    /// <summary>
    /// Tick count stored as a string. It stays empty until the app first gains focus, and while it
    /// is empty GetGameSecond returns 0.
    /// </summary>
    private static string dLastExitTime;

    private void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
        }
        else if (s_Instance != this)
        {
            Destroy(gameObject);
            // Returning here stops a duplicate from re-running the data and SDK setup.
            return;
        }
        Log.printc("GameMain Init");
        DontDestroyOnLoad(this.gameObject);
        PropCtrl.InitData();
        InitSDK();
    }

    void Update()
    {
     
    }

    #region SDK
    private void InitSDK()
    {
        // statisticsSDK
        CompanySDKInterfaces.Statistics.Init("YOUR_STATISTICS_APP_ID");

        // baseSDK
        CompanySDK.Instance.Init(false);


        // android初使化A
        CompanySDKInterfaces.BuySDK.Init(
            1960,
            "YOUR_GAME_CODE", "YOUR_BUY_KEY", "YOUR_BUY_PASSWORD",
            false);
        // android初使化B
        CompanySDKInterfacesLuckyDog.Android.Init("YOUR_GAME_CODE", "375", 475,
            CompanySDKInterfaces.BuySDK.GetUserType(),
            "YOUR_REWARD_APP_KEY", "YOUR_REWARD_APP_SECRET", false, false);
        // iOS设置105协议ID
        CompanySDKInterfaces.Statistics.SetProtocal105IdForiOS("475");

        AddADCtrl();

        //启动上报
        CompanySDKInterfaces.Statistics.Upload103Statistics(1962, "knife_enter", string.Empty, string.Empty, string.Empty);
    }


    private void AddADCtrl()
    {
        GameObject obj = new GameObject("adctrl");
        obj.AddComponent<AdCtrl>();
    }

    /// <summary>
    /// 跳往幸运狗
    /// </summary>
    public void OnShowLuckyDog()
    {
        Log.printc("lucky dog OnShowLuckyDog");
        // Opens the detail page only when the SDK reports it is ready; otherwise it only logs.
        if(CompanySDKInterfacesLuckyDog.IsSDKReady())
        {
            CompanySDKInterfacesLuckyDog.OpenDetail();
            Log.printc(LuckyDogSDK.Instance.GetCash(), LuckyDogSDK.Instance.GetCoin(), LuckyDogSDK.Instance.GetCurrencyFlag());
        }
        else
        {
            Log.printc("lucky dog not open");
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            ResetGameSecond();
        }
        else
        {
            int pauseTime = GetGameSecond();
            // Skips the upload when no focus time was stamped or less than one second has passed.
            if (pauseTime > 0)
            {
                string currentProgress = RewardCtrl.GetMyMoneyUS().ToString("#0.0");
                CompanySDKInterfaces.Statistics.Upload103Statistics(1962, "knife_quit", pauseTime.ToString(), string.Empty, currentProgress);
            }
        }
    }
    #endregion
   /// <summary>
   /// 获得游戏暂停秒数
   /// </summary>
   /// <returns></returns>
    public static int GetGameSecond()
    {
        if(string.IsNullOrEmpty(dLastExitTime))
        {
            return 0;
        }
        // Turns the stored ticks back into a DateTime. For example, if focus was gained and then
        // lost 90.7 s later, the method returns 90, because the cast truncates.
        System.DateTime resetTime = new System.DateTime(long.Parse(dLastExitTime));
        // Restamps the current time, so a second call measures from this call rather than from the
        // last focus gain.
        dLastExitTime = System.DateTime.Now.Ticks.ToString();
        return (int)System.DateTime.Now.Subtract(resetTime).TotalSeconds;
    }

    /// <summary>
    /// 重置游戏暂停秒数
    /// </summary>
    public static void ResetGameSecond()
    {
        dLastExitTime = System.DateTime.Now.Ticks.ToString();
    }
}
