using System.Collections.Generic;

namespace com.lantevan.zet.data
{
    /// <summary>
    /// The player's data as the server stores it.
    /// </summary>
    public class UserData
    {
        public int UserId { get; set; }
        public string NickName { get; set; }
        public string FbUserId { get; set; }
        public int Battles { get; set; }
        public int Wins { get; set; }
        public int Kills { get; set; }
        /// <summary>
        /// Today's daily tasks, one a TaskType in type order.
        /// </summary>
        public List<DailyTask> DailyTasks { get; set; }
    }
}
