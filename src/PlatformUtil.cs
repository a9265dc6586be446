using System.Globalization;

/// <summary>
/// Facts about the device the game runs on.
/// </summary>
public static class PlatformUtil
{
    /// <summary>
    /// Two-letter code of the device's region.
    /// </summary>
    public static string country
    {
        get { return RegionInfo.CurrentRegion.TwoLetterISORegionName; }
    }
}
