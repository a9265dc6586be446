using System.Collections.Generic;

namespace com.lantevan.mission
{
    /// <summary>
    /// The battle result reported to the server when a mission ends.
    /// </summary>
    public class FinishRequestData
    {
        public int ZombieKills { get; set; }
        public int ComboCount { get; set; }
        public Dictionary<int, int> DeviceCostList { get; set; }
        public int GainSpecialResource { get; set; }
        public byte HitRate { get; set; }
        public int UltraSkillCount { get; set; }
        public byte CheckSum { get; set; }
    }
}
