using System.IO;
using UnityEngine;

/// <summary>
/// Folders under the persistent data path and the saved versions of downloaded assets.
/// </summary>
public static class StorageManager
{
    public static void ExistOrCreateDirAbsolutely(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    public static void SaveAssetsVersion(int version, ResourceType type)
    {
        PlayerPrefs.SetInt("AssetVersion_" + type, version);
        PlayerPrefs.Save();
    }
}
