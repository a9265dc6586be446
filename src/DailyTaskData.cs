/*
 * Loads the daily task table on the first lookup into a static dictionary keyed by id, and every
 * later call reads that cache.
 */
using System.Collections.Generic;

/// <summary>
/// Data/DailyTaskData/DailyTasks: id, TaskType name, target, gun category (0 any), target value.
/// </summary>
public class DailyTaskData
{
    private static Dictionary<int, DailyTaskUnit> _taskData;

    public static DailyTaskUnit GetDailyTaskData(int id)
    {
        // The table is read only while the cache is null. A duplicate id in the table makes Add
        // throw, and an id missing from the table makes the final lookup throw
        // KeyNotFoundException.
        if (_taskData == null)
        {
            _taskData = new Dictionary<int, DailyTaskUnit>();
            foreach (string[] datas in DataTable.Read("Data/DailyTaskData/DailyTasks"))
            {
                DailyTaskUnit data = new DailyTaskUnit();
                data.ID = int.Parse(datas[0]);
                // Column 1 must exactly match a TaskType member name, or Enum.Parse throws.
                data.Type = (TaskType)System.Enum.Parse(typeof(TaskType), datas[1]);
                data.Target = int.Parse(datas[2]);
                data.GunType = int.Parse(datas[3]);
                data.TargetValue = int.Parse(datas[4]);
                _taskData.Add(data.ID, data);
            }
        }
        return _taskData[id];
    }
}
