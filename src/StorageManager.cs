using System.IO;

/// <summary>
/// Folders under the persistent data path.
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
}
