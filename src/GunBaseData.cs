using System.Collections.Generic;

/// <summary>
/// One gun's row of the gun tables: values per property and level 0..5 (5 is the cap) and the
/// coins and gems that take a property from level n to n + 1.
/// </summary>
public class GunBaseData
{
    public int gunID;
    /// <summary>
    /// 1 main gun, 2 sub gun.
    /// </summary>
    public int position;
    public GunCategory category;
    public string regionText;
    /// <summary>
    /// The gun is sold at discount percent off once MissionData.unlockRegion reaches this region.
    /// </summary>
    public int startDiscountRegion;
    public int discount;
    /// <summary>
    /// Coins to buy the gun before any discount.
    /// </summary>
    public int price;
    public string bigImage;
    public Dictionary<GunProperty, float[]> upgradePropertyValue = new Dictionary<GunProperty, float[]>();
    public Dictionary<GunProperty, int[]> upgradeCoinsCost = new Dictionary<GunProperty, int[]>();
    public Dictionary<GunProperty, int[]> upgradeGemsCost = new Dictionary<GunProperty, int[]>();

    /// <summary>
    /// The property's value at its level in levels (indexed by GunProperty).
    /// </summary>
    public float GetProValue(GunProperty pro, int[] levels)
    {
        return upgradePropertyValue[pro][levels[(int)pro]];
    }

    public int GetPrice()
    {
        if (MissionData.unlockRegion >= startDiscountRegion)
        {
            return price * (100 - discount) / 100;
        }
        return price;
    }
}
