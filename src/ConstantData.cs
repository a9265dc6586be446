using UnityEngine;

/// <summary>
/// Shop tables and fixed scales. coinsData and gemsData rows are [amount, price in dollars], from
/// smallest to largest; IAP pay index = gems row, coins row + 6, package + 13.
/// </summary>
public static class ConstantData
{
    public static float[,] gemsData = new float[,]
    {
        {50, 0.99f},
        {250, 4.99f},
        {600, 9.99f},
        {1250, 19.99f},
        {3325, 49.99f},
        {8000, 99.99f}
    };

    public static float[,] coinsData = new float[,]
    {
        {500, 0.99f},
        {2500, 4.99f},
        {6000, 9.99f},
        {12500, 19.99f},
        {33250, 49.99f},
        {80000, 99.99f}
    };

    /// <summary>
    /// Starter, Advanced, Master and Resource pack prices (Package_ITEM_NAMES order).
    /// </summary>
    public static float[] packagePriceData = new float[] {1.99f, 9.99f, 49.99f, 4.99f};

    /// <summary>
    /// Scale of UI windows shown in the battle scene; its camera uses the same 960 x 640 units.
    /// </summary>
    public static Vector3 cameraScale = new Vector3(1f, 1f, 1f);
}
