/// <summary>
/// One daily task of the table. Target: for CostValue 1 counts devices, 2 energy; for other
/// types 1 counts one a finished mission. GunType: 0 any gun, else the GunCategory value.
/// </summary>
public class DailyTaskUnit
{
    public int ID;
    public TaskType Type;
    public int Target;
    public int GunType;
    public int TargetValue;
}
