using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Game log: prints each line and appends it to Log/zombie_evil2_log.txt under the persistent
/// data path, the file StaticData.Sendmail attaches.
/// </summary>
public static class Log
{
    public static string logPath
    {
        get { return Application.persistentDataPath + "/Log/zombie_evil2_log.txt"; }
    }

    public static void Normal(string message)
    {
        Debug.Log(message);
        Write("NORMAL", message);
    }

    public static void Error(string message)
    {
        Debug.LogError(message);
        Write("ERROR", message);
    }

    private static void Write(string level, string message)
    {
        StorageManager.ExistOrCreateDirAbsolutely(Path.GetDirectoryName(logPath));
        File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + message + "\n");
    }
}
