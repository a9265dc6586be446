using System.Collections.Generic;

namespace com.lantevan.zet.data
{
    /// <summary>
    /// The player's data as the server stores it.
    /// </summary>
    public class UserData
    {
        public string NickName { get; set; }
        /// <summary>
        /// Today's daily tasks, one a TaskType in type order.
        /// </summary>
        public List<DailyTask> DailyTasks { get; set; }
    }
}
