/// <summary>
/// Downloadable region asset sets, each with its own saved version.
/// </summary>
public enum ResourceType
{
    USA = 0,
    Russia = 1
}
