// Stand-in for the native Android side of the in-house SDK's buy channel (GG0BuySDKManager), the
// attribution service: it tells the user type and channel, which the host may set, and prints the rest.
using System;

namespace com.evsaza.companysdk.buysdk
{
    public static class GG0BuySDKManager
    {
        /// <summary>The attribution's answer; an organic user by default.</summary>
        public static int UserType = 0;
        public static string Channel = "organic";

        public static void init(int funId, string cid, string productKey, string accessKey, bool isOldUserWithoutBuySDK)
        {
            Console.WriteLine($"[buy channel] init fun={funId} cid={cid} old user without it={isOldUserWithoutBuySDK}");
        }

        public static int getUserType()
        {
            return UserType;
        }

        public static string getChannel()
        {
            return Channel;
        }

        public static void SetDebugMode()
        {
            Console.WriteLine("[buy channel] debug mode");
        }

        public static void afStaitistic(string name, string value, string eventType)
        {
            Console.WriteLine($"[buy channel] event {name}={value} type={eventType}");
        }

        public static void setAFDebugLog(bool enable)
        {
            Console.WriteLine("[buy channel] debug log " + (enable ? "on" : "off"));
        }
    }
}
