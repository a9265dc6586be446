using UnityEngine;

/// <summary>
/// Mission progress per region (10..14), saved in PlayerPrefs as the count of finished missions
/// of each series. Task id = region*10000 + series*100 + index.
/// </summary>
public class MissionData
{
    public const int KEY_MISSION_COUNT = 20;
    public const int COMBO_MISSION_COUNT = 10;
    /// <summary>
    /// Gems for a won combo mission, by region - 10.
    /// </summary>
    public static int[] COMBO_MISSION_REWARD = { 5, 8, 10, 12, 15 };

    /// <summary>
    /// The highest playable region: the first whose boss is not beaten yet, at most 14.
    /// </summary>
    public static int unlockRegion
    {
        get
        {
            int region = 10;
            while (region < 14 && CheckMissionFinished(region, (int)MissionSeriesType.Boss_Mission))
            {
                region++;
            }
            return region;
        }
    }

    private static string FinishedKey(int region, int series)
    {
        return "MissionFinished_" + region + "_" + series;
    }

    private static int GetFinishedCount(int region, int series)
    {
        return PlayerPrefs.GetInt(FinishedKey(region, series), 0);
    }

    /// <summary>
    /// The mission of the series the player plays next in the region.
    /// </summary>
    public static int GetMissionID(int region, int series)
    {
        int index = 1;
        if (series == (int)MissionSeriesType.Key_Mission)
        {
            index = Mathf.Min(GetFinishedCount(region, series) + 1, KEY_MISSION_COUNT);
        }
        else if (series == (int)MissionSeriesType.Combo_Mission)
        {
            index = Mathf.Min(GetFinishedCount(region, series) + 1, COMBO_MISSION_COUNT);
        }
        return region * 10000 + series * 100 + index;
    }

    public static int GetUnlockedKeyIDByRegion(int region)
    {
        return GetMissionID(region, (int)MissionSeriesType.Key_Mission);
    }

    public static int GetUnlockedKeyID()
    {
        return GetUnlockedKeyIDByRegion(unlockRegion);
    }

    /// <summary>
    /// Key: all 20 done; boss: beaten; combo: all 10 done; reward missions never finish.
    /// </summary>
    public static bool CheckMissionFinished(int region, int series)
    {
        switch ((MissionSeriesType)series)
        {
            case MissionSeriesType.Key_Mission:
                return GetFinishedCount(region, series) >= KEY_MISSION_COUNT;
            case MissionSeriesType.Boss_Mission:
                return GetFinishedCount(region, series) >= 1;
            case MissionSeriesType.Combo_Mission:
                return GetFinishedCount(region, series) >= COMBO_MISSION_COUNT;
        }
        return false;
    }

    public static string GetRegionName(int region)
    {
        return StaticData.textSettings.MAP_REGION_ARRAY[region - 10];
    }

    /// <summary>
    /// After a won battle: unlocks the next mission when the current one was the series' newest.
    /// </summary>
    public static void AddUnlockedAfterFinish()
    {
        int region = GameGlobal.currentRegion;
        int series = (int)GameGlobal.currentSeries;
        if (GameGlobal.currentSeries == MissionSeriesType.Reward_Mission || CheckMissionFinished(region, series)
            || GameGlobal.currentTaskID != GetMissionID(region, series))
        {
            return;
        }
        PlayerPrefs.SetInt(FinishedKey(region, series), GetFinishedCount(region, series) + 1);
        PlayerPrefs.Save();
    }
}
