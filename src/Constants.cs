/*
 * Holds shared game-wide values: enums for obstacle types, shuriken colours and difficulty, object
 * tag names, ad placement indices, and coin prices, rewards and match timings.
 */
using System;
using UnityEngine;

public class Constants
{
    #region Enums

    /// <summary>
    /// Enum members start at 1, so a default or zeroed value (0) matches no named member.
    /// </summary>
    public enum ObstacleType
    {
        OneWay = 1,
        TwoWay = 2,
        Rotator = 3,
        Animator = 4
    }

    public enum ShurikenColor
    {
        Red = 1,
        Green = 2,
        Blue = 3,
        Yellow = 4
    }
    public enum EnvironmentDifficultyRating
    {
        Easy = 1,
        Medium = 2,
        Hard = 3
    }

    #endregion Enums

    #region Strings And Datapaths

    public static string packageName = "ae.brivirio.footballstar";

    /// <summary>
    /// These must equal tag names defined in the Unity project, since tag comparisons match the
    /// exact string.
    /// </summary>
    public static String Ground_Tag = "Ground";
    public static String Player_Tag = "Player";
    public static String Obstacle_Tag = "Obstacle";

    #endregion Strings And Datapaths

    #region Integers

    public static int AdVideoPlacementIndex = 1;
    public static int AdRewardedVideoPlacementIndex = 2;
    public static int AdCrossPlacementIndex = 3;
    /// <summary>
    /// With no initializer this starts at 0, as does MinScoreForContinue.
    /// </summary>
    public static int AdStaticPlacementIndex;

    /// <summary>
    /// These are mutable statics rather than consts, so any code can change them at runtime and
    /// every reader sees the change.
    /// </summary>
    public static int CoinRewardForAds = 50;
    public static int CoinPriceForDirectBuy = 200;
    public static int CoinPriceForRandomBuy = 100;
    public static int TurnsForAdsShow = 1;
    public static int TurnsForAdsShowEndlessMode = 2;
    public static int MinScoreForContinue;

    public static int CurrencyForIap_1 = 200;
    public static int CurrencyForIap_2 = 500;
    public static int CurrencyForIap_3 = 1200;
    public static int CurrencyForDailyReward = 20;
    public static int totalMinutesForReward = 479;

    public static int BaseCurrency = 50;

    public static int CoinsRequiredToPlayQuickMatch = 15;
    public static int CoinsRequiredToPlayEndlessMatch = 20;
    public static int CurrenyToAddAfterWatchingAd = 20;
    public static int TotalTimeForQuickMatch = 90;
    public static int TotalTimeForEndlessMatch = 30;
    public static int TimeToAddPerGaol = 5;

    public static int BoostCurrency = 50;
    public static int ContinueCurrecny = 50;

    public static int RateUsCurrencyReward = 50;

    public static int FacbookSharingCurrencyReward = 50;

    public static int InstagramSharingCurrenryReward = 50;

    #endregion Integers
}
