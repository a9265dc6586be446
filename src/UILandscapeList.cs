/// <summary>
/// Horizontal scroll list.
/// </summary>
public class UILandscapeList : UIList
{
}
