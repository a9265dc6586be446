/// <summary>
/// What the power check asks for before a mission, in CHECK_TYPE_ARRAT order.
/// </summary>
public enum NeedCheckType
{
    Ok = 0,
    Buy = 1,
    Upgrade = 2,
    Equip = 3
}
