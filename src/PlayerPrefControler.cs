using System;
using UnityEngine;

/// <summary>
/// Device-side settings and counters kept in PlayerPrefs; SavePrefs writes them to disk. On the
/// first use of a new day the raid chances refill and the package rotation day advances.
/// </summary>
public static class PlayerPrefControler
{
    public const int RaidMissionsPerDay = 5;

    static PlayerPrefControler()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        string lastDay = PlayerPrefs.GetString("prefsDay", string.Empty);
        if (lastDay != today)
        {
            raidMissionCount = RaidMissionsPerDay;
            if (lastDay != string.Empty)
            {
                packageAppearDay++;
            }
            PlayerPrefs.SetString("prefsDay", today);
            SavePrefs();
        }
    }

    /// <summary>
    /// Starter packs bought: 0 none, 1 starter, 2 advanced, 3 master.
    /// </summary>
    public static int buyPackage
    {
        get { return PlayerPrefs.GetInt("buyPackage", 0); }
        set { PlayerPrefs.SetInt("buyPackage", value); }
    }

    /// <summary>
    /// 1 once the resource pack was bought.
    /// </summary>
    public static int buyResourcePackage
    {
        get { return PlayerPrefs.GetInt("buyResourcePackage", 0); }
        set { PlayerPrefs.SetInt("buyResourcePackage", value); }
    }

    /// <summary>
    /// Days the current package offer has been shown; reset by a purchase.
    /// </summary>
    public static int packageAppearDay
    {
        get { return PlayerPrefs.GetInt("packageAppearDay", 0); }
        set { PlayerPrefs.SetInt("packageAppearDay", value); }
    }

    /// <summary>
    /// Raid (reward) missions left today.
    /// </summary>
    public static int raidMissionCount
    {
        get { return PlayerPrefs.GetInt("raidMissionCount", RaidMissionsPerDay); }
        set { PlayerPrefs.SetInt("raidMissionCount", value); }
    }

    /// <summary>
    /// Version of the downloaded boss assets; 0 until they are downloaded.
    /// </summary>
    public static int assetVersion
    {
        get { return PlayerPrefs.GetInt("assetVersion", 0); }
        set { PlayerPrefs.SetInt("assetVersion", value); }
    }

    public static int haveRated
    {
        get { return PlayerPrefs.GetInt("haveRated", 0); }
        set { PlayerPrefs.SetInt("haveRated", value); }
    }

    /// <summary>
    /// 1 when the rate prompt is due (set after every fifth key mission).
    /// </summary>
    public static int needRated
    {
        get { return PlayerPrefs.GetInt("needRated", 0); }
        set { PlayerPrefs.SetInt("needRated", value); }
    }

    public static void SavePrefs()
    {
        PlayerPrefs.Save();
    }
}
