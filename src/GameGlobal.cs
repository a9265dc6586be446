using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Session-wide state: the selected task, the current battle's counters, registration input and
/// account ids.
/// </summary>
public static class GameGlobal
{
    /// <summary>
    /// region*10000 + series*100 + index, e.g. 100104 is region 10, key mission 4.
    /// </summary>
    public static int currentTaskID = 100101;

    public static byte currentRegion
    {
        get { return (byte)(currentTaskID / 10000); }
    }

    public static MissionSeriesType currentSeries
    {
        get { return (MissionSeriesType)(currentTaskID / 100 % 100); }
    }

    public static int currentTaskIndex
    {
        get { return currentTaskID % 100; }
    }

    public static int bulletAmount = 0;
    public static int missAmount = 0;
    public static int killZombieAmount = 0;

    public static int giftBoxAmount = 0;
    public static int specialResourceAmount = 0;
    public static int giftCoinAmount = 0;

    public static bool isTest = false;
    public static bool hadShowBigAd = false;
    public static bool isBackEnable = true;

    public static string registerName = string.Empty;
    public static int registerImageIndex = 0;

    /// <summary>
    /// The player's id on the game server, shown (z-base-32) in feedback mails.
    /// </summary>
    public static int FeedbackId = 0;

    /// <summary>
    /// Facebook user id to game guid of the accounts this device has logged in with (kept in PlayerPrefs).
    /// </summary>
    public static Dictionary<string, string> dictionaryFBtoGuid = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(PlayerPrefs.GetString("FBtoGuid", "{}"));

    /// <summary>
    /// The device's game account id, kept in PlayerPrefs; made on first use.
    /// </summary>
    public static string Guid
    {
        get
        {
            if (!PlayerPrefs.HasKey("Guid"))
            {
                Guid = System.Guid.NewGuid().ToString();
            }
            return PlayerPrefs.GetString("Guid");
        }
        set
        {
            PlayerPrefs.SetString("Guid", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Runs game time (true) or pauses it (false).
    /// </summary>
    public static void SetTimeScale(bool isRunning)
    {
        Time.timeScale = isRunning ? 1f : 0f;
    }

    public static void GiftBoxAdd(int amount)
    {
        giftBoxAmount += amount;
    }

    public static void SpecialResourceAdd(int amount)
    {
        specialResourceAmount += amount;
    }

    /// <summary>
    /// Gold picked up in battle goes straight to the player's coins.
    /// </summary>
    public static void GiftCoinAdd(int amount)
    {
        giftCoinAmount += amount;
        UserInformation.coins += amount;
    }

    /// <summary>
    /// Clears the battle counters (the daily tasks' too), uses one of today's raid chances for a reward mission and
    /// loads the battle scene for currentTaskID.
    /// </summary>
    public static void BeginNewBattle()
    {
        bulletAmount = 0;
        missAmount = 0;
        killZombieAmount = 0;
        giftBoxAmount = 0;
        specialResourceAmount = 0;
        giftCoinAmount = 0;
        NoticeAndActivityData.ResetTaskData();
        GameFlag.duringRevive = false;
        GameFlag.hasRevivedByShare = false;
        if (currentSeries == MissionSeriesType.Reward_Mission)
        {
            PlayerPrefControler.raidMissionCount--;
            PlayerPrefControler.SavePrefs();
        }
        LoadingView.LoadLevelAsync(SceneType.Battle);
    }
}
