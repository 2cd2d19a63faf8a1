/*
 * The game's settings: the rate popup's counters, the high score and the tutorial flag are saved in
 * PlayerPrefs; the share image and the score picture are PNG bytes kept in memory.
 */
using UnityEngine;

public static class GameSettings
{
	public static int RateSessionCountLimit
	{
		get;
		set;
	}
	
	public static int RateSessionCount
	{
		get
		{
			return PlayerPrefs.GetInt("RateSessionCount", RateSessionCountLimit);
		}
		set
		{
			PlayerPrefs.SetInt("RateSessionCount", value);
		}
	}
	
	public static bool RateShowAlowed
	{
		get
		{
			return GetBool("RateShowAlowed", true);
		}
		set
		{
			SetBool("RateShowAlowed", value);
		}
	}
	
	public static int HighScore
	{
		get
		{
			return PlayerPrefs.GetInt("HighScore", 0);
		}
		set
		{
			PlayerPrefs.SetInt("HighScore", value);
		}
	}
	
	public static bool AutoShowTutorial
	{
		get
		{
			return GetBool("AutoShowTutorial", Product.AutoShowTutorial);
		}
		set
		{
			SetBool("AutoShowTutorial", value);
		}
	}
	
	public static byte[] ShareImage
	{
		get;
		set;
	}
	
	public static byte[] Screenshoot
	{
		get;
		set;
	}
	
	private static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}
	
	private static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
