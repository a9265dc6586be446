/// <summary>
/// Which page the Home scene shows.
/// </summary>
public enum UIViewState
{
    Home,
    Mission,
    Shop,
    ShopSecond,
    LogonReward
}
