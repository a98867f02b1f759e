// Stand-in for the native Android side of the in-house SDK's A/B test (GG0ABTestManager) and its config
// server: it serves the values of Config, which the host fills; a fetch answers "1".
using System;
using System.Collections.Generic;
using com.unity3d.player;

namespace com.evsaza.companysdk.abtest
{
    public static class GG0ABTestManager
    {
        public static readonly Dictionary<string, string> Config = new Dictionary<string, string>();
        static bool fetched;

        public static void init(int cid, int cid2)
        {
            Console.WriteLine($"[ab test] init cid={cid} cid2={cid2}");
        }

        public static void fectch(string callbackGameObjectName, string callbackMethodName, int[] sids)
        {
            Console.WriteLine("[ab test] fetch sids=" + string.Join(",", sids));
            Answer(callbackGameObjectName, callbackMethodName);
        }

        public static void fectch(string callbackGameObjectName, string callbackMethodName, int[] sids, int userType,
            string channel)
        {
            Console.WriteLine($"[ab test] fetch sids={string.Join(",", sids)} user type={userType} channel={channel}");
            Answer(callbackGameObjectName, callbackMethodName);
        }

        static void Answer(string callbackGameObjectName, string callbackMethodName)
        {
            fetched = true;
            UnityPlayer.UnitySendMessage(callbackGameObjectName, callbackMethodName, "1");
        }

        public static bool canReadCfgValue()
        {
            return fetched;
        }

        public static bool containsKey(string key)
        {
            return Config.ContainsKey(key);
        }

        public static string getStringCfgValue(string key)
        {
            return Config.TryGetValue(key, out string value) ? value : null;
        }

        public static int getIntCfgValue(string key)
        {
            return Config.TryGetValue(key, out string value) ? int.Parse(value) : 0;
        }

        public static void enableLog(bool enable)
        {
            Console.WriteLine("[ab test] log " + (enable ? "on" : "off"));
        }
    }
}
