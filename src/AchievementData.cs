/*
 * Loads the achievement table into a dictionary keyed by id on the first GetAchievementData call,
 * then serves rows from it.
 */
using System.Collections.Generic;
using com.lantevan.shop;

/// <summary>
/// Data/AchievementData/Achievements: id (from 1, ACHEIVEMENT_NAME order), then colon-separated
/// star targets, reward CommodityType names and amounts.
/// </summary>
public class AchievementData
{
    private static Dictionary<int, AchievementDataUnit> _achievementData;

    public static AchievementDataUnit GetAchievementData(int id)
    {
        if (_achievementData == null)
        {
            _achievementData = new Dictionary<int, AchievementDataUnit>();
            // Every reward name must be a CommodityType name, or Enum.Parse throws. A repeated id
            // makes Add throw.
            foreach (string[] datas in DataTable.Read("Data/AchievementData/Achievements"))
            {
                AchievementDataUnit data = new AchievementDataUnit();
                data.id = int.Parse(datas[0]);
                data.targetValue = DataTable.Ints(datas[1]);
                data.rewardId = System.Array.ConvertAll(datas[2].Split(':'), s => { return (int)System.Enum.Parse(typeof(CommodityType), s); });
                data.rewardAmount = DataTable.Ints(datas[3]);
                _achievementData.Add(data.id, data);
            }
        }
        // An id missing from the table throws KeyNotFoundException.
        return _achievementData[id];
    }
}
