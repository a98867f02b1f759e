/*
 * Tracks daily logins and how many times the rating panel has been shown today, keeping both in
 * PlayerPrefs. InitData must run first, so that the new-day check resets the rating count before
 * OnShowRatingPanel increments it.
 */
using System;
using UnityEngine;

public class PropCtrl
{
	public static int s_PlayCount = 0;
	public static int s_RatingShowCount = 0;
	public static int s_LoginDays = 0;
	public static long s_LoginTime = 0;
	public static void InitData()
	{
		InitLogin();
	}
	public static void InitLogin()
	{
		// On first run the stored "0" becomes tick zero in year 1, so a new day is counted and
		// login_days becomes 1.
		s_LoginTime = long.Parse(PlayerPrefs.GetString("last_loginTime", "0"));
		s_LoginDays = PlayerPrefs.GetInt("login_days", 0);
		var lastTime = new DateTime(s_LoginTime);
		if (IsAnotherDay(lastTime, DateTime.Now))
		{
			Log.printc("InitLogin IsAnotherDay");
			s_RatingShowCount = 0;
			s_LoginDays++;
			PlayerPrefs.SetInt("login_days", s_LoginDays);
			PlayerPrefs.SetInt("rating_show_count", s_RatingShowCount);
		}
		else
		{
			s_RatingShowCount = PlayerPrefs.GetInt("rating_show_count", 0);
		}
		Log.printc("InitLogin", "s_RatingShowCount", s_RatingShowCount);
		PlayerPrefs.SetString("last_loginTime", DateTime.Now.Ticks.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only a later year, or a later day within the same year, counts as a new day; a current time
	/// earlier than the last one returns false.
	/// </summary>
	public static bool IsAnotherDay(DateTime lastTime, DateTime curTime)
	{
		if (curTime.Year > lastTime.Year)
		{
			return true;
		}
		else if (curTime.Year < lastTime.Year)
		{
			return false;
		}
		else if (curTime.DayOfYear > lastTime.DayOfYear)
		{
			return true;
		}
		return false;
	}
	public static void OnShowRatingPanel()
	{
		s_RatingShowCount++;
		PlayerPrefs.SetInt("rating_show_count", s_RatingShowCount);
		PlayerPrefs.Save();
	}
}
