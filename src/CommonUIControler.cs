using System;

/// <summary>
/// Static event hub of the windows shown in every scene.
/// </summary>
public class CommonUIControler
{
    /// <summary>
    /// Raised with the package index (0..2 starter packs, 3 the resource pack) after it is bought.
    /// </summary>
    public static event Action<int> eventOnRefreshPackage;

    public static void RefreshPackage(int index)
    {
        if (eventOnRefreshPackage != null)
        {
            eventOnRefreshPackage(index);
        }
    }
}
