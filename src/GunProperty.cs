/// <summary>
/// Gun properties in GUN_PRO_ARRAY order; the value indexes the gun level array.
/// </summary>
public enum GunProperty
{
    Damage = 0,
    Fire_Rate = 1,
    Reload = 2,
    ClipSize = 3,
    Range = 4
}
