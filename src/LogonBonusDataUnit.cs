/// <summary>
/// One day's login bonus: bonusId is a com.lantevan.shop.CommodityType value.
/// </summary>
public class LogonBonusDataUnit
{
    public int day;
    public int bonusId;
    public int amount;
}
