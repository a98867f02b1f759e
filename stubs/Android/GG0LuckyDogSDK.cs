// Stand-in for the native Android side of the in-house SDK's LuckyDog wallet (GG0LuckyDogSDK) and the
// game server behind it: ready after init; the wallet's cash, coins, currency and country are fields
// the host may set. Answers go back through UnityPlayer.UnitySendMessage.
using System;
using com.unity3d.player;

namespace com.evsaza.companysdk.luckydogsdk
{
    public static class GG0LuckyDogSDK
    {
        public static bool Ready;
        public static string Cash = "0";
        public static int Coin = 0;
        public static string CurrencyFlag = "$";
        public static string Country = "us";

        public static void init(string cid, string dataChannel, int idFor105, int userFrom, string apiKey,
            string apiSecret, bool enableLog, bool testServer)
        {
            Ready = true;
            Console.WriteLine($"[lucky dog] init cid={cid} channel={dataChannel} 105={idFor105} user from={userFrom}");
        }

        public static bool isSDKReady()
        {
            return Ready;
        }

        public static void openDetail()
        {
            Console.WriteLine("[lucky dog] the wallet page opens");
        }

        public static bool showSlot(int sceneID)
        {
            Console.WriteLine("[lucky dog] slot of scene " + sceneID);
            return Ready;
        }

        public static void UpdateUserInfo(string objName, string methodName)
        {
            UnityPlayer.UnitySendMessage(objName, methodName, Ready ? "1" : "0");
        }

        // Before init the wallet answers -1, its mark for not ready.
        public static string GetCash()
        {
            return Ready ? Cash : "-1";
        }

        public static int GetCoin()
        {
            return Ready ? Coin : -1;
        }

        public static string GetCurrencyFlag()
        {
            return Ready ? CurrencyFlag : "-1";
        }

        public static string getCountry()
        {
            return Ready ? Country : "-1";
        }

        /// <summary>The player is enrolled in no event, so the answer is "0".</summary>
        public static void launchEvent(int sequence, string callbackGameObjectName, string callbackMethodName)
        {
            UnityPlayer.UnitySendMessage(callbackGameObjectName, callbackMethodName, "0");
        }
    }
}
