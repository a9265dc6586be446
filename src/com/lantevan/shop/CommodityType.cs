namespace com.lantevan.shop
{
    /// <summary>
    /// Reward and goods kinds; table ids (login bonus, achievement rewards) use these values.
    /// </summary>
    public enum CommodityType
    {
        Coin = 1,
        Diamond = 2,
        Props = 3
    }
}
