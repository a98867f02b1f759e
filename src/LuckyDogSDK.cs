/*
 * A single MonoBehaviour, created the first time the type is used, that keeps the native balances
 * in PlayerPrefs and turns the native side's string replies into C# delegates. UpdateUserInfo and
 * LaunchEvent each store a callback and ask the native side to reply to a method on this
 * GameObject. A "1" reply copies cash, coin, country and currency into PlayerPrefs, skipping
 * sentinel values. The getters read only PlayerPrefs and never call the native side.
 */
using System;
using LitJson;
using UnityEngine;

public class LuckyDogSDK : MonoBehaviour
{
    public static LuckyDogSDK Instance;

    /// <summary>
    /// Holds one pending callback; each UpdateUserInfo call replaces it, so only the latest caller
    /// is notified.
    /// </summary>
    private Action<bool> OnUpdateUserInfoFinishAction;
    /// <summary>
    /// Unlike the one-shot callback, this is kept and runs after every update reply.
    /// </summary>
    public Action<bool> OnUpdateUserStaticAction;

    private Action<bool, RewardInCustomEvent> OnLaunchEventFinishAction;
    
    public const String KeyLocalLuckyDogCash = "LuckyDogSDK.LocalLuckyDogCash";
    public const String KeyLocalLuckyDogCoin = "LuckyDogSDK.LocalLuckyDogCoin";
    public const String KeyLocalLuckyDogCurrencyFlag = "LuckyDogSDK.LocalLuckyDogCurrencyFlag";
    public const String KeyLocalLuckyDogCountry = "LuckyDogSDK.LocalLuckyDogCountry";

    /// <summary>
    /// The GameObject's name is what gets sent as the callback target, and DontDestroyOnLoad keeps
    /// replies reachable across scene loads.
    /// </summary>
    static LuckyDogSDK()
    {
        GameObject gameObject = new GameObject("LuckyDogSDK");
        Instance = gameObject.AddComponent<LuckyDogSDK>();
        DontDestroyOnLoad(gameObject);
    }

    #region API

    //初始化
    public void Init()
    {
        // Passes no callback, so only the persistent action hears about this first refresh.
        UpdateUserInfo(null);
    }

    //设置更新完钱的callback
    public void UpdateUserInfo(Action<bool> onUpdateUserInfoFinishAction = null)
    {
        OnUpdateUserInfoFinishAction = onUpdateUserInfoFinishAction;
        CompanySDKInterfacesLuckyDog.UpdateUserInfo(gameObject.name, "OnUpdateUserInfoFinish");
    }

    public void SetUpdateUserStaticAction(Action<bool> action)
    {
        OnUpdateUserStaticAction = action;
    }
    
    //回调不要调用，SDK里会调用
    public void OnUpdateUserInfoFinish(string result)
    {
        Debug.Log($"OnUpdateUserInfoFinish {result}");
        // Only "1" counts as success; on any other reply the cached values stay as they were.
        if (result.Equals("1"))
        {
            float cash = CompanySDKInterfacesLuckyDog.GetCash();
            if (cash >= 0)
            {
                // Cash is stored as text and parsed back by GetCash.
                PlayerPrefs.SetString(KeyLocalLuckyDogCash, cash.ToString());
            }

            int coin = CompanySDKInterfacesLuckyDog.GetCoin();
            if (coin >= 0)
            {
                PlayerPrefs.SetInt(KeyLocalLuckyDogCoin, coin);
            }

            String country = CompanySDKInterfacesLuckyDog.getCountry();
            if (!string.IsNullOrEmpty(country))
            {
                // Upper-cased so "us" is stored as "US", the same form as GetCountry's default.
                PlayerPrefs.SetString(KeyLocalLuckyDogCountry, country.ToUpper());
            }

            String currency = CompanySDKInterfacesLuckyDog.GetCurrencyFlag();
            if (!string.IsNullOrEmpty(currency))
            {
                PlayerPrefs.SetString(KeyLocalLuckyDogCurrencyFlag, currency);
            }
        }
        if (OnUpdateUserInfoFinishAction != null)
        {
            OnUpdateUserInfoFinishAction(result.Equals("1"));
            // Cleared after use so a later reply with no new request does not call it again.
            OnUpdateUserInfoFinishAction = null;
        }
        Log.printc("OnUpdateUserInfoFinish",Instance.GetCash(),Instance.GetCoin(),Instance.GetCurrencyFlag());
        Log.printc("SetUpdateUserStaticAction",OnUpdateUserStaticAction != null);
        if (OnUpdateUserStaticAction != null)
        {
            OnUpdateUserStaticAction(result.Equals("1"));
        }
    }

    //获取美元余额
    public float GetCash()
    {
        // Returns 0 until a successful update has stored a value.
        return float.Parse(PlayerPrefs.GetString(KeyLocalLuckyDogCash, "0"));
    }

    //获取金币数量
    public int GetCoin()
    {
        return PlayerPrefs.GetInt(KeyLocalLuckyDogCoin, 0);
    }

    //获取币种
    public String GetCurrencyFlag()
    {
        // Falls back to "$" until a currency flag has been stored.
        return PlayerPrefs.GetString(KeyLocalLuckyDogCurrencyFlag, "$");
    }

    public String GetCountry()
    {
        return PlayerPrefs.GetString(KeyLocalLuckyDogCountry, "US");
    }

    //触发事件
    //onLaunchEventFinishAction 参数为false表示失败 为true成功 event 成功的话代表奖励的类型
    public void LaunchEvent(int sequence, Action<bool, RewardInCustomEvent> onLaunchEventFinishAction = null)
    {
        OnLaunchEventFinishAction = onLaunchEventFinishAction;
        // Sends the request to the Android wrapper directly.
        CompanySDKInterfacesLuckyDog.Android.LaunchEvent(sequence, gameObject.name, "OnLaunchEventFinish");
    }

    public void OnLaunchEventFinish(String result)
    {
        Debug.Log($"OnLaunchEventFinish {result}");
        if (OnLaunchEventFinishAction != null)
        {
            // "0" reports failure with no reward.
            if (result.Equals("0"))//没报名
            {
                OnLaunchEventFinishAction(false, null);
            }
            else
            {
                RewardInCustomEvent customEvent = new RewardInCustomEvent();
                // Any other reply is read as a comma list in which the second field is the type
                // and the third is the content, e.g. "x,4,2.5" gives RewardType 4 (cash) and
                // RewardContent "2.5"; a reply with fewer than three fields throws here.
                String[] strs = result.Split(',');
                customEvent.RewardType = int.Parse(strs[1]);
                customEvent.RewardContent = strs[2];
                OnLaunchEventFinishAction(true, customEvent);
            }
        }
    }
    #endregion

    #region 事件
    private void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            // Refreshes on every regain of focus, but only once the native side reports ready.
            if (CompanySDKInterfacesLuckyDog.IsSDKReady())
            {
                UpdateUserInfo();
            }
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
    }

    #endregion

    #region event

    public class RewardInCustomEvent
    {
        /// <summary>
        /// Compared against RewardType from the parsed reply.
        /// </summary>
        public const int RewardTypeCash = 4; //奖励类型是金钱
        public const int RewardTypeCoin = 5; //奖励类型是金币
        
        public int RewardType;
        public String RewardContent;
    }
        #endregion
}
