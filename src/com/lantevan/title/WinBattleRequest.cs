using com.lantevan.mission;

namespace com.lantevan.title
{
    /// <summary>
    /// A finished battle reported to the server, from which it counts the player's progress.
    /// </summary>
    public class WinBattleRequest
    {
        public string Guid { get; set; }
        public int TaskId { get; set; }
        public bool Win { get; set; }
        public FinishRequestData Data { get; set; }
    }
}
