/// <summary>
/// One of today's tasks: its table id, progress and whether its reward is claimed.
/// </summary>
public class DailyTask
{
    public int TaskID { get; set; }
    public int CurrentValue { get; set; }
    public bool HasClaimed { get; set; }
}
