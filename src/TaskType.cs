/// <summary>
/// Daily task kinds, from 1 in DAILYTASK_NAME order.
/// </summary>
public enum TaskType
{
    Kill = 1,
    CostValue = 2,
    CompleteMission = 3,
    Offerwall = 4,
    WatchVideo = 5
}
