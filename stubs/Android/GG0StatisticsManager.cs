// Stand-in for the native Android side of the in-house SDK's statistics (GG0StatisticsManager): each
// upload is printed as one line, its protocol and fields, as the statistics server would receive it.
using System;

namespace com.evsaza.companysdk.statistic
{
    public static class GG0StatisticsManager
    {
        static void Upload(string line)
        {
            Console.WriteLine("[statistics] " + line);
        }

        public static void init()
        {
            Upload("init");
        }

        public static void enableLog(bool enable)
        {
            Upload("log " + (enable ? "on" : "off"));
        }

        public static void upload19Statistics(bool isNewUser, string channel)
        {
            Upload($"19 user={(isNewUser ? "new" : "old")} channel={channel}");
        }

        public static void upload101Statistics(int funId, string operationCode, string statisticsObject, string entrance,
            string tab, bool success)
        {
            Upload($"101 fun={funId} operation={operationCode} object={statisticsObject} entrance={entrance} tab={tab} success={success}");
        }

        public static void upload103Statistics(int funId, string operationCode, string statisticsObject, string tab,
            string entrance)
        {
            Upload($"103 fun={funId} operation={operationCode} object={statisticsObject} tab={tab} entrance={entrance}");
        }

        public static void upload105Statistics(int funId, string operationCode, string statisticsObject, string tab,
            string entrance, string relatedObject, string adid)
        {
            Upload($"105 fun={funId} operation={operationCode} object={statisticsObject} tab={tab} entrance={entrance} related={relatedObject} adid={adid}");
        }

        public static void upload59Statistics(int funId, string statisticsObject, string operationCode, int result,
            string entrance, string position, string assObj, string remarks, string orderType, string tab)
        {
            Upload($"59 fun={funId} object={statisticsObject} operation={operationCode} result={result} entrance={entrance} position={position} associated={assObj} remarks={remarks} order={orderType} tab={tab}");
        }
    }
}
