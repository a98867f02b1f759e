/*
 * Joins any number of values into one space-separated line and logs it to the Unity console,
 * either plain or inside a color tag. Each method is gated by its own static flag, and both reuse
 * one shared builder.
 */
using System.Text;
using UnityEngine;

public class Log {
	private const string LOG_COLOR = "#0C7325";
	private const string LOG_COLOR_TAG_START = "<color=#0C7325>";
	private const string LOG_COLOR_TAG_END = "</color>";
	private static readonly bool LOG_ENABLED = false;
	private static readonly bool LOG_COLOR_ENABLED = false;
	private static StringBuilder sStringBuilder = new StringBuilder();

	public static void print(params object[] args)
	{
		if (LOG_ENABLED)
		{
			// The shared builder is emptied first, and each argument gets a trailing space, so
			// ("a", 1) logs "a 1 ".
			sStringBuilder.Remove(0, sStringBuilder.Length);
			for (int i = 0; i < args.Length; i++)
			{
				sStringBuilder.Append(args[i]);
				sStringBuilder.Append(' ');
			}
			UnityEngine.Debug.Log(sStringBuilder);
		}
	}
	public static void printc(params object[] args)
	{
		if (LOG_COLOR_ENABLED)
		{
			sStringBuilder.Remove(0, sStringBuilder.Length);
			sStringBuilder.Append(LOG_COLOR_TAG_START);
			for (int i = 0; i < args.Length; i++)
			{
				sStringBuilder.Append(args[i]);
				sStringBuilder.Append(' ');
			}
			sStringBuilder.Append(LOG_COLOR_TAG_END);
			UnityEngine.Debug.Log(sStringBuilder);
		}
	}
}
