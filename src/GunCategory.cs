/// <summary>
/// Gun categories from 1 in GUN_CAREGORY_ARRAY order; the hundreds digit of a gun id.
/// </summary>
public enum GunCategory
{
    Machine_Gun = 1,
    Flame_Gun = 2,
    Ground_Gun = 3,
    Laser_Gun = 4
}
