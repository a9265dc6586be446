/// <summary>
/// Mission series; the value is the hundreds part of a task id (region*10000 + series*100 + index).
/// </summary>
public enum MissionSeriesType
{
    Key_Mission = 1,
    Boss_Mission = 2,
    Combo_Mission = 3,
    Reward_Mission = 4
}
