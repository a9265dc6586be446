/// <summary>
/// One achievement's three stars: target progress, reward (CommodityType value) and amount.
/// </summary>
public class AchievementDataUnit
{
    public int id;
    public int[] targetValue;
    public int[] rewardId;
    public int[] rewardAmount;
}
