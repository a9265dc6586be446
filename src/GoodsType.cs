/// <summary>
/// Shop tile kinds; Package, Coins and Diamonds double as the entrance indexes 0..2.
/// </summary>
public enum GoodsType
{
    Package = 0,
    Coins = 1,
    Diamonds = 2,
    Entrance = 3
}
