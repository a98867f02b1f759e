using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompanySDK : MonoBehaviour
{
    public static CompanySDK Instance;

    static CompanySDK()
    {
        GameObject gameObject = new GameObject(nameof(CompanySDK));
        DontDestroyOnLoad(gameObject);
        Instance = gameObject.AddComponent<CompanySDK>();
    }

    #region 广告渠道

    private bool IsNewUser = true;
    private string Channel = "200";

    #endregion

    #region SDK 初始化

    private bool IsOldUserWithoutCompanySDK;
    public void Init(bool IsOldUserWithoutCompanySDK = false)
    {
        this.IsOldUserWithoutCompanySDK = IsOldUserWithoutCompanySDK;
        InitIsNewUser();
        Upload19Statistics();
        StartCoroutine(Upload19ProtocolLoop());
    }

    IEnumerator InitOniOS()
    {
        yield return new WaitForSeconds(0.1f);
        CompanySDKInterfaces.Statistics.__applicationDidBecomeActiveStatistics();
    }

    private const string KeyIsNewUser = "CompanySDK.IsNewUser";
    private void InitIsNewUser()
    {
        IsNewUser = PlayerPrefs.GetInt(KeyIsNewUser, 1) == 1;
        if (IsNewUser)
        {
            if (IsOldUserWithoutCompanySDK)
            {
                IsNewUser = false;
            }

            PlayerPrefs.SetInt(KeyIsNewUser, 0);
        }
    }

    private const string KeyAppVersion = "CompanySDK.AppVersion";
    private const string KeyLastUpload19Time = "CompanySDK.LastUpload19Time";
    IEnumerator Upload19ProtocolLoop()
    {
        yield return new WaitForSeconds(16);
        while (true)
        {
            int nowTime = (int)(getTimestamp() / 1000);
            int uploadTime = PlayerPrefs.GetInt(KeyLastUpload19Time, 0);
            if (nowTime - uploadTime > 8 * 60 * 60)
            {
                Upload19Statistics();
            }
            yield return new WaitForSeconds(60);
        }
    }

    void Upload19Statistics()
    {
        CompanySDKInterfaces.Statistics.Upload19Statistics(IsNewUser, Channel);
        int nowTime = (int)(getTimestamp() / 1000);
        PlayerPrefs.SetInt(KeyLastUpload19Time, nowTime);
    }

    public static long getTimestamp()
    {
        return (long)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalMilliseconds;
    }

    private void OnApplicationFocus(bool focusStatus)
    {
    }

    #endregion

}


public class CompanySDKInterfaces : MonoBehaviour
{

#region 统计

    public class Statistics
    {
        static string className = "com.evsaza.companysdk.statistic.GG0StatisticsManager";
        
        public static bool DidInit= false;

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __initStatistics(string appid);

        public static void Init(string appid = "")
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("init");
            DidInit = true;
        #endif
        }


        public static void Upload101Statistics(int funID, string operationCode, string statisticsObject, string entrance, string tabId, bool success)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("upload101Statistics", funID, operationCode, statisticsObject, entrance, tabId, success);
        #endif
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __setProtocal105Id(string protocal105Id);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        public static extern int __applicationDidBecomeActiveStatistics();

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __enableStatisticsLog(bool enable);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __upload101Statistics(int funID, string operationCode, string statisticsObject, string entrance, string tabId, string success);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        
        public static extern int __upload103Statistics(int funID, string operationCode, string statisticsObject, string entrance, string tabId);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __upload104Statistics(int funID, string operationCode, string statisticsObject, string entrance, string tabId);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __upload105Statistics(int funID, string operationCode, string statisticsObject, string entrance, string tabId, string relatedObject, string adid);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __upload59Statistics(int funID, string statisticsObject, string operationCode, string result, string entrance, string position, string assObj, string remarks, string orderType, string tab);

        public static void Upload103Statistics(int funID, string operationCode, string statisticsObject, string entrance, string tabId)
        {
            funID = 1963;
            Log.print("upload103Statistics", operationCode, ";", statisticsObject, ";", entrance, ";", tabId);
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("upload103Statistics", funID, operationCode, statisticsObject, tabId, entrance);
        #endif
        }

        public static void Upload19Statistics(bool isNewUser, string channel)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("upload19Statistics", isNewUser, channel);
        #endif
        }

        public static void Upload105Statistics(int funID, string operationCode, string statisticsObject, string entrance, string tabId, string relatedObject, string adid)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("upload105Statistics", funID, operationCode, statisticsObject, tabId, entrance, relatedObject, adid);
        #endif
        }

        public static void Upload59Statistics(int funID, List<string> statisticsObject, string operationCode, int result, string entrance,
          string position, string assObj, string remarks, string orderType, string tab)
        {
            string statisticsObjectStr = statisticsObject[0];
            for (int i = 1; i < statisticsObject.Count; i++)
            {
                statisticsObjectStr += "#";
                statisticsObjectStr += statisticsObject[i];
            }

            Upload59Statistics(funID, statisticsObjectStr, operationCode, result, entrance, position, assObj, remarks, orderType, tab);
        }

        public static void Upload59Statistics(int funID, string statisticsObject, string operationCode, int result, string entrance,
          string position, string assObj, string remarks, string orderType, string tab)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("upload59Statistics", funID, statisticsObject, operationCode, result, entrance, position, assObj, remarks, orderType, tab);
        #endif
        }

        public static void EnableLog(bool enable)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("enableLog", enable);
        #endif
        }

        public static void SetProtocal105IdForiOS(string protocal105Id)
        {
        }
    }
#endregion

#region ABTest

    public class ABTest
    {
        static string className = "com.evsaza.companysdk.abtest.GG0ABTestManager";
        
        public static void Init(int cid, int cid2)
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("init", cid, cid2);
        }

        public static void Fectch(string callbackGameObjectName, string callbackMethodName, int[] sids)
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("fectch", callbackGameObjectName, callbackMethodName, sids);
        }

        public static void Fectch(string callbackGameObjectName, string callbackMethodName, int[] sids, int userType, string channel)
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("fectch", callbackGameObjectName, callbackMethodName, sids, userType, channel);
        }

        public static bool CanReadCfgValue()
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            return jc.CallStatic<bool>("canReadCfgValue");
        }

        public static bool ContainsKey(string key)
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            return jc.CallStatic<bool>("containsKey", key);
        }

        public static string GetStringCfgValue(string key)
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            return jc.CallStatic<string>("getStringCfgValue", key);
        }
        public static int GetIntCfgValue(string key)
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            return jc.CallStatic<int>("getIntCfgValue", key);
        }

        public static void EnableLog(bool enable)
        {
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("enableLog", enable);
        }
    }
#endregion

#region 购买浮窗管理

    public class BuySDK
    {
        static string className = "com.evsaza.companysdk.buysdk.GG0BuySDKManager";
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __initBuyChannelSDK(int funID, string afkey, string appid, string cid);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __enableBuyChannelSDKLog(bool enable);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern string __getUserType();

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern string __getChannel();


        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __afStaitistic(string name, string value, string eventType);

        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern int __setAFDebugLog(bool enable);

        public static void Init(int funId, string afkey, string appid, string cid)
        {
        #if UNITY_ANDROID
        #endif
        }

        public static void Init(int funId, string cid, string productKey, string accessKey, bool isOldUserWithoutBuySDK)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("init", funId, cid, productKey, accessKey, isOldUserWithoutBuySDK);
        #endif
        }

        public static string GetChannel()
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            return jc.CallStatic<string>("getChannel");
        #else
            return string.Empty;
        #endif
        }


        public static int GetUserType()
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            return jc.CallStatic<int>("getUserType");
        #else
            return 0;
        #endif
        }

        public static void SetDebugMode()
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("SetDebugMode");
        #endif
        }


        public static void AFStaitistic(string name, string value, string eventType)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("afStaitistic", name, value, eventType);
        #endif
        }


        public static void SetAFDebugLog(bool enable)
        {
        #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass(className);
            jc.CallStatic("setAFDebugLog", enable);
        #endif
        }
    }

    #endregion

#region 订阅 

    public class Subscription
    {
        public static bool DidInit= false;
        
        public static void Init(string publicKey)
        {
    #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.subs.GG0SubsManager");
            jc.CallStatic("init", publicKey);
                    DidInit = true;
    #endif
        }

        public static void PrepareSubscribe(int SceneID, string CallbackGameObjectName, string CallbackMethodName)
        {
#if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.subs.GG0SubsManager");
            jc.CallStatic("prepareSubscribe", SceneID,CallbackGameObjectName, CallbackMethodName);
#endif
        }
        public static void QuitSubscribe()
        {
#if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.subs.GG0SubsManager");
            jc.CallStatic("quitSubscribe");
#endif
        }

        // 异步接口,通过回调方式返回历史订阅项状态
        public static void QueryAllSubsPurchases(string CallbackGameObjectName, string CallbackMethodName)
        {
#if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.subs.GG0SubsManager");
            jc.CallStatic("queryAllSubsPurchases", CallbackGameObjectName, CallbackMethodName);
#endif
        }

        // 返回 true 表示当前账号下的此 Sku 未到期
        public static bool DidSubValid(string Sku)
        {
            bool res = false;
#if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.subs.GG0SubsManager");
            res = jc.CallStatic<bool>("didSubValid", Sku);
#endif
            return res;
        }
        


        public static void Subs(string CallbackGameObjectName, string CallbackMethodName, int subscribeItemIndex)
        {
#if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.evsaza.companysdk.subs.GG0SubsManager");
            jc.CallStatic("onBuyClick", CallbackGameObjectName, CallbackMethodName, subscribeItemIndex);
#endif
        }

        public void EnableLog(bool enable)
        {
#if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.cs.bd.subscribe.util.Logger");
            jc.CallStatic("setShowLog", enable);
#endif
        }
    }

#endregion

}
