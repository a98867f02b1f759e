/*
 * Reaches a native Android class through Unity's AndroidJavaClass, building a fresh class handle
 * on every call and calling one of its static methods. The balance getters turn the native side's
 * "not initialised" replies (a null or "-1" string, a negative int) into -1 or an empty string for
 * callers to test. Android.Init starts the native side, sets DidInit, then has
 * LuckyDogSDK.Instance request a balance refresh. UpdateUserInfo and LaunchEvent pass a GameObject
 * name and a method name so the native side knows where to send its reply.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;

public class CompanySDKInterfacesLuckyDog
{
    [DllImport("__Internal", EntryPoint = "__showSlot")]
    private static extern void __showSlot(int sceneID);
    [DllImport("__Internal", EntryPoint = "__openDetail")]
    private static extern void __openDetail();
    [DllImport("__Internal", EntryPoint = "__isSDKReady")]
    private static extern bool __isSDKReady();

    /// <summary>
    /// Looks up the class on each call and holds no handle between calls.
    /// </summary>
    public static void OpenDetail()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        jc.CallStatic("openDetail");
    }

    public static void ShowSlot(int sceneID)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        // The bool the native method returns is read by the call but not passed back to the
        // caller.
        jc.CallStatic<bool>("showSlot",sceneID);
    }

    /// <summary>
    /// LuckyDogSDK calls this when the app regains focus and refreshes balances only when it
    /// returns true.
    /// </summary>
    public static bool IsSDKReady()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        return jc.CallStatic<bool>("isSDKReady");
    }
    
    //更新玩家余额数据
    public static void UpdateUserInfo(string objName, string methodName)
    {
        // Returns without waiting for a result; the native side later calls methodName on the
        // GameObject named objName with a string result.
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        jc.CallStatic("UpdateUserInfo",objName,methodName);
    }

    //获取美元额度,浮点为负数说明SDK没有初始化
    public static float GetCash()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        string result = jc.CallStatic<string>("GetCash");
        // Both null and "-1" mean not initialised. Any other string must parse as a float with a
        // decimal point, whatever the device's locale, or Single.Parse throws.
        if (result == null || result.Equals("-1"))
        {
            // Callers such as LuckyDogSDK.OnUpdateUserInfoFinish treat any negative cash as
            // "nothing to store".
            return -1;
        }
        else
        {
            return Single.Parse(result, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    //获取金币个数,返回-1说明SDK没有初始化
    public static int GetCoin()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        int result = jc.CallStatic<int>("GetCoin");
        // Any negative native value is reduced to the single sentinel, so -3 comes back as -1;
        // zero and above pass through unchanged.
        if (result < 0)
        {
            return -1;
        }
        else
        {
            return result;
        }
    }

    //获取币种，返回空字符表示SDK没有初始化
    public static string GetCurrencyFlag()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        string result = jc.CallStatic<string>("GetCurrencyFlag");
        // An empty string is never produced by this branch for a valid flag, so callers can use
        // string.IsNullOrEmpty as the "not ready" test.
        if (result == null || result.Equals("-1"))
        {
            return String.Empty;
        }
        else
        {
            return result;
        }
    }

    /// <summary>
    /// Uses the same null or "-1" sentinel as GetCurrencyFlag and maps both to an empty string.
    /// </summary>
    public static string getCountry()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
        string result = jc.CallStatic<string>("getCountry");
        if (result == null || result.Equals("-1"))
        {
            return String.Empty;
        }
        else
        {
            return result;
        }
    }

    /// <summary>
    /// Calls in this class start the native side and send it events.
    /// </summary>
    public class Android
    {
        public static void Init(string cid, string dataChannel, int idFor105, int userFrom, string apiKey, string apiSecret, bool enableLog, bool testServer)
        {
            //调用SDK的初始化函数
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
            // The argument order must match the native init signature, because CallStatic passes
            // the values by position.
            jc.CallStatic("init", cid, dataChannel, idFor105, userFrom ,apiKey, apiSecret, enableLog, testServer);
            // DidInit is set before the refresh below and is not reset anywhere in the code shown.
            DidInit = true;
            // The first access to LuckyDogSDK.Instance runs that type's static constructor, which
            // creates its GameObject, so the refresh has a target for its reply.
            LuckyDogSDK.Instance.Init();
        }

        //触发事件
        public static void LaunchEvent(int sequence, string callbackGameObjectName, string callbackMethodName)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.luckydogsdk.GG0LuckyDogSDK");
            // The reply arrives later as a string on callbackMethodName of the named GameObject,
            // where LuckyDogSDK.OnLaunchEventFinish parses it.
            jc.CallStatic("launchEvent", sequence, callbackGameObjectName, callbackMethodName);
        }

        public static bool DidInit =  false;
    }

    public class iOS
    {
        [DllImport("__Internal", EntryPoint = "__externalOnAdShowed")]
        private static extern void __externalOnAdShowed();
        [DllImport("__Internal", EntryPoint = "__externalOnAdClicked")]
        private static extern void __externalOnAdClicked();
        [DllImport("__Internal", EntryPoint = "__externalOnAdClosed")]
        private static extern void __externalOnAdClosed();
        [DllImport("__Internal", EntryPoint = "__externalOnAdVideoCompletePlaying")]
        private static extern void __externalOnAdVideoCompletePlaying();
        [DllImport("__Internal", EntryPoint = "__applicationDidBecomeActive")]
        private static extern void __applicationDidBecomeActive();
        [DllImport("__Internal", EntryPoint = "__applicationDidEnterBackground")]
        private static extern void __applicationDidEnterBackground();
        [DllImport("__Internal", EntryPoint = "__initLuckyDog")]
        private static extern void __initLuckyDog(string appid, string key, string secret, string userBuyChannel, string userFrom, int cid, int statisticCid, bool enableLog, bool testServer, int dataChannel);

        public static void Init(string appid, string key, string secret, string userBuyChannel, string userFrom, int Cid, int IDForProtocol19, bool enableLog, bool testServer, int dataChannel)
        {
        }

        public static void ExternalOnAdShowed()
        {
        }

        public static void ExternalOnAdClicked()
        {
        }

        public static void ExternalOnAdClosed()
        {
        }

        public static void ExternalOnAdVideoCompletePlaying()
        {
        }

        public static void ApplicationDidBecomeActive()
        {
        }

        public static void ApplicationDidEnterBackground()
        {
        }
    }
}
