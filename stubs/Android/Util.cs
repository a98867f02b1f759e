// Stand-in for the device side of the in-house SDK on Android (com.evsaza.util.Util): it prints the mail
// it would open and the vibration, and tells the screen size, which the host may set.
using System;

namespace com.evsaza.util
{
    public static class Util
    {
        public static int ScreenWidth = 1080;
        public static int ScreenHeight = 1920;

        public static void sendEmailWithCommonInfo(string address, string subject, string additionalInfo)
        {
            Console.WriteLine($"[device] mail to {address}, subject {subject}:\n{additionalInfo}");
        }

        public static void sendEmailWithCustomCommonInfo(string address, string subject, string additionalInfo,
            string suggestionText, string infoText)
        {
            Console.WriteLine($"[device] mail to {address}, subject {subject}, {suggestionText} / {infoText}:\n{additionalInfo}");
        }

        public static void vibrator(int milliseconds)
        {
            Console.WriteLine($"[device] vibrates {milliseconds} ms");
        }

        public static int getScreenWidth()
        {
            return ScreenWidth;
        }

        public static int getScreenHeight()
        {
            return ScreenHeight;
        }
    }
}
