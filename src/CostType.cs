/// <summary>
/// How a shop tile is paid for.
/// </summary>
public enum CostType
{
    Money = 0
}
