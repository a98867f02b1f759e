/*
 * Static helpers that call static methods on an Android Java utility class for sending a feedback
 * email, vibrating and reading the screen size. The class handle is created once, when any member
 * of GG0Util is first used, and every public method goes through it, so these calls work only in
 * the Android player.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
public class GG0Util
{
    public const string AndroidClassName = "com.evsaza.util.Util";

    #region androidjava
    public static AndroidJavaClass utilAndroidClass;

    static GG0Util()
    {
        utilAndroidClass = new AndroidJavaClass(AndroidClassName);
    }

    [DllImport("__Internal")]
    private static extern int __getScreenHeight();//获取屏幕的高度

    [DllImport("__Internal")]
    private static extern int __getScreenWidth();//获取屏幕宽度

    [DllImport("__Internal")]
    private static extern bool __isiPhoneXScreen();//是否是iPhone X版本的屏幕

    [DllImport("__Internal")]
    private static extern int __getSafeAreaInsetsTop();//iPhone X版本的屏幕顶部安全位置的高度

    [DllImport("__Internal")]
    private static extern int __getSafeAreaInsetsBottom();//iPhone X版本的屏幕底部安全位置的高度

    [DllImport("__Internal")]
    private static extern void __sendEmailWithCommonInfo(string address, string subject, string additionalInfo);
    [DllImport("__Internal")]
    private static extern void __sendEmailWithCustomCommonInfo(string address, string subject, string additionalInfo,string suggestionText,string infoText);
    #endregion

    #region email

    public static void sendEmailWithCustomCommonInfo(string address, string subject, List<string> additionalInfos, string suggestionText, string infoText)
    {
        // Adds a newline after each line, so lines "a" and "b" become a\nb\n; an empty list gives
        // an empty string and a null list throws.
        string newLine = "\n";
        string info = string.Empty;
        foreach (string additionalInfo in additionalInfos)
        {
            info += additionalInfo;
            info += newLine;
        }
        utilAndroidClass.CallStatic("sendEmailWithCustomCommonInfo", address, subject, info, suggestionText, infoText);
    }
    public static void sendEmailWithCommonInfo(string address, string subject, List<string> additionalInfos)
    {
        string newLine = "\n";
        string info = string.Empty;
        foreach (string additionalInfo in additionalInfos)
        {
            info += additionalInfo;
            info += newLine;
        }
        // Joins the lines the same way; only address, subject and the joined text go to the Java
        // method.
        utilAndroidClass.CallStatic("sendEmailWithCommonInfo", address, subject, info);
    }
    #endregion

    #region vibrator

    /// <summary>
    /// vibrator.
    /// </summary>
    public static void Vibrator(int milliseconds)
    {
        // The duration in milliseconds is passed unchanged to the Java vibrator method.
        utilAndroidClass.CallStatic("vibrator", milliseconds);
    }
    #endregion

    #region Screen

    /// <summary>
    /// 获取屏幕大小
    /// </summary>
    /// <returns></returns>
    public static Vector2Int GetScreenSize()
    {
        // x is the width and y is the height.
        return new Vector2Int(utilAndroidClass.CallStatic<int>("getScreenWidth"), utilAndroidClass.CallStatic<int>("getScreenHeight"));
    }
    //For admob 获取屏幕长宽
    public static Vector2Int GetScreenSizeForAdmob()
    {
        // Same result as GetScreenSize, width in x and height in y; only the order of the two Java
        // calls differs.
        int screenH = utilAndroidClass.CallStatic<int>("getScreenHeight");
        int screenW = utilAndroidClass.CallStatic<int>("getScreenWidth");
        return new Vector2Int(screenW, screenH);
    }


    #endregion
}
