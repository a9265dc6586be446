using UnityEngine;
using UnityEngine.Events;

public class AmazonIABHelper
{
    public static int _gemsIndex;
    /// <summary>
    /// Six event names, indexed 0 through 5; any other index is out of range.
    /// </summary>
    public static string[] iapEvent = new string[] { "zeo_buy_diamon_0", "zeo_buy_diamon_1", "zeo_buy_diamon_2", "zeo_buy_diamon_3", "zeo_buy_diamon_4", "zeo_buy_diamon_5" };

    #region UnityIAP Listener
    /// <summary>
    /// Has an empty body, so calling it has no effect.
    /// </summary>
    public static void SetListener()
    {
    }
    #endregion
}
