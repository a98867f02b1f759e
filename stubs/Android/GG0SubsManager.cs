// Stand-in for the native Android side of the in-house SDK's subscriptions (GG0SubsManager, and its
// logger com.cs.bd.subscribe.util.Logger) and the store's billing behind it. It answers unpaid: a purchase
// query succeeds with no item valid, and a buy always fails. Nothing turns it paid.
using System;
using com.unity3d.player;

namespace com.evsaza.companysdk.subs
{
    public static class GG0SubsManager
    {
        public static void init(string publicKey)
        {
            Console.WriteLine("[billing] init");
        }

        public static void prepareSubscribe(int sceneID, string callbackGameObjectName, string callbackMethodName)
        {
            Console.WriteLine("[billing] prepare scene " + sceneID);
            UnityPlayer.UnitySendMessage(callbackGameObjectName, callbackMethodName, "1");
        }

        public static void quitSubscribe()
        {
            Console.WriteLine("[billing] quit");
        }

        public static void queryAllSubsPurchases(string callbackGameObjectName, string callbackMethodName)
        {
            UnityPlayer.UnitySendMessage(callbackGameObjectName, callbackMethodName, "1");
        }

        public static bool didSubValid(string sku)
        {
            return false;
        }

        public static void onBuyClick(string callbackGameObjectName, string callbackMethodName, int subscribeItemIndex)
        {
            Console.WriteLine("[billing] buy item " + subscribeItemIndex + ": billing unavailable");
            UnityPlayer.UnitySendMessage(callbackGameObjectName, callbackMethodName, "FAIL");
        }
    }
}

namespace com.cs.bd.subscribe.util
{
    public static class Logger
    {
        public static void setShowLog(bool enable)
        {
            Console.WriteLine("[billing] log " + (enable ? "on" : "off"));
        }
    }
}
