/// <summary>
/// Colour of a floating tip.
/// </summary>
public enum TipsColor
{
    White,
    Golden,
    Red
}
