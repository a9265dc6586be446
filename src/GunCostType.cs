/// <summary>
/// Currency a gun upgrade is paid with.
/// </summary>
public enum GunCostType
{
    Coins = 0,
    Diamonds = 1
}
