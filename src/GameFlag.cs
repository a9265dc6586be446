/// <summary>
/// Flags of the current session: revive state and starter-pack openings in battle.
/// </summary>
public static class GameFlag
{
    public static bool duringRevive = false;

    public static bool hasRevivedByShare = false;

    public static int startPackOpenTimes = 0;
}
