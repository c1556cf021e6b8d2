/*
 * Wraps PlayerPrefs so that settings, progress counters, best results and purchase flags are read
 * and written through static properties with no caching. Each getter returns its stored int or
 * string, or a fixed default when the key is absent, and each setter writes straight back. Most
 * flags use 0 and 1, and UIManager compares AdsRemoved and IsFirstLaunch with 0. Two properties
 * build their key from GameManager.instance.currentItemString, so that instance must exist before
 * they are used.
 */
using UnityEngine;
using System;

public class PreferenceManager
{
    /// <summary>
    /// These strings are the stored keys. If the text of one changes, values saved under the old
    /// text are no longer read, and its getter falls back to the default.
    /// </summary>
    private static string PREF_CURRENCY_CLAIMED = "PREF_CURRENCY_CLAIMED";
    private static string PREF_TUTORIAL = "PREF_TUTORIAL";
    private static string PREF_GAMEPLAYED = "PREF_GAMEPLAYED";
    private static string PREF_GAMEWON = "PREF_GAMEWON";
    private static string PREF_SFX = "PREF_SFX";
    private static string PREF_VIBRATION = "PREF_VIBRATION";
    private static string HIGH_SCORE = "HIGH_SCORE";
    private static string PREF_CURRENCY = "PREF_CURRENCY";
    private static string PREF_ADS_REMOVED = "PREF_ADS_REMOVED";
    private static string PREF_ADS_REMOVED_CONTINUE = "PREF_ADS_REMOVED_CONTINUE";
    private static string PREF_CURRENT_SELECTED_BALL = "PREF_CURRENT_SELECTED_BALL";
    private static string SHURIKEN_STATE = "SHURIKEN_STATE";
    private static string BALL_CURRENT = "BALL_CURRENT";
    private static string SHURIKEN_AD_COUNT = "SHURIKEN_AD_COUNT";
    private static string PREF_PLAYER_BALL_STATE = "PREF_PLAYER_BALL_STATE";

    private static string PREF_FACEBOOK_LINK = "PREF_FACEBOOK_LINK";
    private static string PREF_INSTAGRAM_LINK = "PREF_INSTAGRAM_LINK";
    private static string PREF_RATEUS_LINK = "PREF_RATEUS_LINK";

    private static string PREF_BEST_TIME = "PREF_BEST_TIME";
    private static string PREF_BEST_GOAL = "PREF_BEST_GOAL";
    private static string PREF_FIRST_BEST_TIME = "PREF_FIRST_BEST_TIME";

    private static string PREF_IsFirstLaunch = "PREF_IsFirstLaunch";
    #region timertime
    /// <summary>
    /// The three values in this region default to 0, so a stored 0 and a key that was never written
    /// read the same.
    /// </summary>
    public static int GetFirstTimeBestTime
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_FIRST_BEST_TIME, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_FIRST_BEST_TIME, value);
        }
    }
    public static int GetBestGoal
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_BEST_GOAL, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_BEST_GOAL, value);
        }
    }
    public static int GetBestTime
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_BEST_TIME, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_BEST_TIME, value);
        }
    }
    #endregion

    public static int GetCurrentSelectedBall
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_CURRENT_SELECTED_BALL, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_CURRENT_SELECTED_BALL, value);
        }
    }

    /// <summary>
    /// Defaults to 1, unlike most flags here. UIManager offers cross promotion only once this reads
    /// 0, so some caller must write 0 for that to happen.
    /// </summary>
    public static int IsFirstLaunch
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_IsFirstLaunch, 1);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_IsFirstLaunch, value);
        }
    }

	public static int GetTutorialState
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_TUTORIAL, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREF_TUTORIAL, value);
		}
	}

    public static int GetCurrencyClaimed
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_CURRENCY_CLAIMED, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_CURRENCY_CLAIMED, value);
        }
    }

    /// <summary>
    /// Stored under a literal key with no field. With nothing saved, the getter returns the current
    /// time as DateTime.ToBinary text. That value is built on each read and not saved, so two reads
    /// before the first set can differ.
    /// </summary>
    public static string getRewardTime
	{
		get
		{
			return PlayerPrefs.GetString("sysStringTime", DateTime.Now.ToBinary().ToString());
		}
		set
		{
			PlayerPrefs.SetString("sysStringTime", value);
		}
	}

	public static int GetGamesWon
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_GAMEWON, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREF_GAMEWON, value);
		}
	}

	public static int GetGamesPlayed
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_GAMEPLAYED, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREF_GAMEPLAYED, value);
		}
	}

	public static int GetScore
	{
		get
		{
			return PlayerPrefs.GetInt(HIGH_SCORE, 0);
		}
		set
		{
			PlayerPrefs.SetInt(HIGH_SCORE, value);
		}
	}

	/// <summary>
	/// Defaults to 1 where most keys here default to 0; GetVibrationState does the same.
	/// </summary>
	public static int GetSoundState
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_SFX , 1);
		}
		set
		{
			PlayerPrefs.SetInt(PREF_SFX , value);
		}
	}

	public static int GetVibrationState
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_VIBRATION , 1);
		}
		set
		{
			PlayerPrefs.SetInt(PREF_VIBRATION , value);
		}
	}

	/// <summary>
	/// The key is the fixed prefix plus GameManager.instance.currentItemString, so each item string
	/// keeps its own value. If currentItemString changes between a set and a get, the get reads a
	/// different key. GetBallState below works the same way with its own prefix.
	/// </summary>
	public static int GetCurrentBallState
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_PLAYER_BALL_STATE + GameManager.instance.currentItemString, 0);
		}
		set
		{
            PlayerPrefs.SetInt(PREF_PLAYER_BALL_STATE + GameManager.instance.currentItemString , value);
		}
	}

    public static int GetBallState
    {
        get
        {
            return PlayerPrefs.GetInt(BALL_CURRENT + GameManager.instance.currentItemString, 0);
        }
        set
        {
            PlayerPrefs.SetInt(BALL_CURRENT + GameManager.instance.currentItemString, value);
        }
    }

    /// <summary>
    /// Before any write, the balance reads Constants.BaseCurrency rather than 0.
    /// </summary>
    public static int GetCurrency
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_CURRENCY , Constants.BaseCurrency);
		}
		set
		{
            PlayerPrefs.SetInt(PREF_CURRENCY, value);
		}
	}

	public static int AdsRemoved
	{
		get
		{
			return PlayerPrefs.GetInt(PREF_ADS_REMOVED, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREF_ADS_REMOVED, value);
		}
	}

    public static int AdsRemovedContinue
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_ADS_REMOVED_CONTINUE, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_ADS_REMOVED_CONTINUE, value);
        }
    }

    /// <summary>
    /// This property and the next two store ints under the link-named keys, and all three default
    /// to 0.
    /// </summary>
    public static int GetFackBoookState
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_FACEBOOK_LINK , 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_FACEBOOK_LINK , value);
        }
    }

    public static int GetInstagramState
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_INSTAGRAM_LINK , 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_INSTAGRAM_LINK , value);
        }
    }


    public static int GetRateUSState
    {
        get
        {
            return PlayerPrefs.GetInt(PREF_RATEUS_LINK, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_RATEUS_LINK, value);
        }
    }
}
