/// <summary>
/// One mission's row of Data/LevelData/LevelSettings.
/// </summary>
public class LevelBaseData
{
    public int taskID;
    /// <summary>
    /// Coins for winning.
    /// </summary>
    public int reward;
    /// <summary>
    /// War points (energy) the mission costs.
    /// </summary>
    public int wpCost;
    /// <summary>
    /// Combo target of a combo mission, 0 otherwise.
    /// </summary>
    public int needCombo;
    /// <summary>
    /// The recommended gun id and its level per GunProperty.
    /// </summary>
    public int gunType;
    public int[] gunLevel;
}
