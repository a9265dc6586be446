using System.Collections.Generic;

/// <summary>
/// The mission table Data/LevelData/LevelSettings: task id, reward, wpCost, needCombo, gunType,
/// gunLevel (colon-separated, one level a GunProperty).
/// </summary>
public class GamingLevelData
{
    private static Dictionary<int, LevelBaseData> _levelData;

    /// <summary>
    /// The row of GameGlobal.currentTaskID.
    /// </summary>
    public static LevelBaseData currentLevelData
    {
        get
        {
            if (_levelData == null)
            {
                _levelData = new Dictionary<int, LevelBaseData>();
                foreach (string[] datas in DataTable.Read("Data/LevelData/LevelSettings"))
                {
                    LevelBaseData data = new LevelBaseData();
                    data.taskID = int.Parse(datas[0]);
                    data.reward = int.Parse(datas[1]);
                    data.wpCost = int.Parse(datas[2]);
                    data.needCombo = int.Parse(datas[3]);
                    data.gunType = int.Parse(datas[4]);
                    data.gunLevel = DataTable.Ints(datas[5]);
                    _levelData.Add(data.taskID, data);
                }
            }
            return _levelData[GameGlobal.currentTaskID];
        }
    }
}
