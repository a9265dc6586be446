/// <summary>
/// The player's progress on one achievement: the counted value and how many stars are claimed.
/// </summary>
public class AchievementInfo
{
    public int Id { get; set; }
    public int CurrValue { get; set; }
    /// <summary>
    /// Stars claimed, 0 to 3; also the index of the next star.
    /// </summary>
    public int StarLevel { get; set; }
}
