using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using com.lantevan.shop;

/// <summary>
/// The player's game data: money, level, guns and their property levels, login calendar and
/// achievements. Kept in PlayerPrefs: each value is written when it changes; on the first use of
/// a new day the login bonus becomes claimable again.
/// </summary>
public static class UserInformation
{
    public const int DefaultMainGun = 101101;
    public const int GunPropertyCount = 5;
    public const int ShareTimesPerDay = 3;

    /// <summary>
    /// Owned guns: gun id to the level of each property (GunProperty order).
    /// </summary>
    public static Dictionary<int, int[]> gunList = new Dictionary<int, int[]>();

    /// <summary>
    /// Achievement progress keyed by achievement id ((int)AchievementType).
    /// </summary>
    public static Dictionary<int, AchievementInfo> achievementList = new Dictionary<int, AchievementInfo>();

    /// <summary>
    /// Picture of the logged-in Facebook user.
    /// </summary>
    public static string imageURL = string.Empty;

    /// <summary>
    /// Raised by RefreshRedPoint with whether any achievement star can be claimed.
    /// </summary>
    public static event Action<bool> eventOnRefreshRedPoint;

    static UserInformation()
    {
        if (!PlayerPrefs.HasKey("level"))
        {
            GetDefaultUserData();
        }
        LoadGuns();
        LoadAchievements();
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("logonDate", string.Empty) != today)
        {
            if (hasGetBonus)
            {
                logonDay = logonDay % 30 + 1;
                hasGetBonus = false;
            }
            shareTimes = ShareTimesPerDay;
            PlayerPrefs.SetString("logonDate", today);
            PlayerPrefs.Save();
        }
    }

    public static int coins { get { return GetInt("coins"); } set { SetInt("coins", value); } }
    public static int diamond { get { return GetInt("diamond"); } set { SetInt("diamond", value); } }
    public static int level { get { return GetInt("level"); } set { SetInt("level", value); } }
    public static int exp { get { return GetInt("exp"); } set { SetInt("exp", value); } }
    public static int mainGunId { get { return GetInt("mainGunId"); } set { SetInt("mainGunId", value); } }
    /// <summary>
    /// 0 when no secondary gun is equipped.
    /// </summary>
    public static int secondaryGunId { get { return GetInt("secondaryGunId"); } set { SetInt("secondaryGunId", value); } }
    /// <summary>
    /// Day of the 30-day login calendar, from 1.
    /// </summary>
    public static int logonDay { get { return GetInt("logonDay"); } set { SetInt("logonDay", value); } }
    public static bool hasGetBonus { get { return GetInt("hasGetBonus") == 1; } set { SetInt("hasGetBonus", value ? 1 : 0); } }
    public static bool receiveNotification { get { return GetInt("receiveNotification") == 1; } set { SetInt("receiveNotification", value ? 1 : 0); } }
    /// <summary>
    /// Money paid in the shop; paying players see only the game's own ads.
    /// </summary>
    public static int payPoint { get { return GetInt("payPoint"); } set { SetInt("payPoint", value); } }
    /// <summary>
    /// Revives by sharing left today.
    /// </summary>
    public static int shareTimes { get { return GetInt("shareTimes"); } set { SetInt("shareTimes", value); } }

    public static string nickName
    {
        get { return PlayerPrefs.GetString("nickName", string.Empty); }
        set
        {
            PlayerPrefs.SetString("nickName", value);
            PlayerPrefs.Save();
        }
    }

    private static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    private static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Resets the player to a new game: level 1, the default main gun and no secondary gun.
    /// </summary>
    public static void GetDefaultUserData()
    {
        coins = 2000;
        diamond = 50;
        level = 1;
        exp = 0;
        mainGunId = DefaultMainGun;
        secondaryGunId = 0;
        logonDay = 1;
        hasGetBonus = false;
        receiveNotification = true;
        payPoint = 0;
        shareTimes = ShareTimesPerDay;
        gunList.Clear();
        gunList[DefaultMainGun] = new int[GunPropertyCount];
        achievementList.Clear();
        for (int id = 1; id <= StaticData.textSettings.ACHEIVEMENT_NAME.Length; id++)
        {
            achievementList[id] = new AchievementInfo { Id = id };
        }
        SaveGuns();
        SaveAchievements();
    }

    public static void AddResource(CommodityType type, int amount)
    {
        switch (type)
        {
            case CommodityType.Coin:
                coins += amount;
                break;
            case CommodityType.Diamond:
                diamond += amount;
                break;
        }
    }

    public static void AddGun(int id)
    {
        if (!gunList.ContainsKey(id))
        {
            gunList[id] = new int[GunPropertyCount];
            SaveGuns();
        }
    }

    /// <summary>
    /// Property levels of a gun (zeros for a gun not owned); in test mode the equipped guns use
    /// DataForTest's levels.
    /// </summary>
    public static int[] GetGunLevel(int id)
    {
        if (GameGlobal.isTest && id == mainGunId)
        {
            return DataForTest.mainGunTestLevels;
        }
        if (GameGlobal.isTest && id == secondaryGunId)
        {
            return DataForTest.subGunTestLevels;
        }
        int[] levels;
        return gunList.TryGetValue(id, out levels) ? levels : new int[GunPropertyCount];
    }

    /// <summary>
    /// Writes gunList; call after changing a gun's levels.
    /// </summary>
    public static void SaveGuns()
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<int, int[]> gun in gunList)
        {
            text.Append(gun.Key).Append(':').Append(string.Join(",", gun.Value)).Append(';');
        }
        PlayerPrefs.SetString("gunList", text.ToString());
        PlayerPrefs.Save();
    }

    private static void LoadGuns()
    {
        gunList.Clear();
        foreach (string gun in PlayerPrefs.GetString("gunList", string.Empty).Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = gun.Split(':');
            gunList[int.Parse(parts[0])] = Array.ConvertAll(parts[1].Split(','), int.Parse);
        }
    }

    /// <summary>
    /// Adds progress; while it meets the next unclaimed star's target the achievement banner shows,
    /// so a star left unclaimed is offered again.
    /// </summary>
    public static void AddAchievement(AchievementType type, int value)
    {
        AchievementInfo info = achievementList[(int)type];
        info.CurrValue += value;
        SaveAchievements();
        if (info.StarLevel < 3)
        {
            int target = AchievementData.GetAchievementData(info.Id).targetValue[info.StarLevel];
            if (info.CurrValue >= target)
            {
                AchievementBarView.GetInstance().Show(type);
            }
        }
    }

    /// <summary>
    /// Marks the next star of the achievement as claimed.
    /// </summary>
    public static void ClaimAchievement(AchievementType type)
    {
        achievementList[(int)type].StarLevel++;
        SaveAchievements();
    }

    public static void RefreshRedPoint()
    {
        bool canClaim = false;
        foreach (AchievementInfo info in achievementList.Values)
        {
            if (info.StarLevel < 3 && info.CurrValue >= AchievementData.GetAchievementData(info.Id).targetValue[info.StarLevel])
            {
                canClaim = true;
            }
        }
        if (eventOnRefreshRedPoint != null)
        {
            eventOnRefreshRedPoint(canClaim);
        }
    }

    private static void SaveAchievements()
    {
        StringBuilder text = new StringBuilder();
        foreach (AchievementInfo info in achievementList.Values)
        {
            text.Append(info.Id).Append(':').Append(info.CurrValue).Append(':').Append(info.StarLevel).Append(';');
        }
        PlayerPrefs.SetString("achievementList", text.ToString());
        PlayerPrefs.Save();
    }

    private static void LoadAchievements()
    {
        achievementList.Clear();
        foreach (string item in PlayerPrefs.GetString("achievementList", string.Empty).Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = item.Split(':');
            int id = int.Parse(parts[0]);
            achievementList[id] = new AchievementInfo { Id = id, CurrValue = int.Parse(parts[1]), StarLevel = int.Parse(parts[2]) };
        }
    }
}
