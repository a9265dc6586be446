using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads a data table from the data bundle as PlayerLevelData does: tab-separated text, a header
/// line, one row a line, a line containing "end" stops the read.
/// </summary>
public class DataTable
{
    public static List<string[]> Read(string path)
    {
        List<string[]> rows = new List<string[]>();
        TextAsset dataFile = DataAssetManager.Load(path, typeof(TextAsset)) as TextAsset;
        if (dataFile == null)
        {
            Debug.LogError("File not find: " + path);
            return rows;
        }
        string[] lines = dataFile.text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Contains("end")) { break; }
            rows.Add(lines[i].TrimEnd('\r').Split('\t'));
        }
        return rows;
    }

    public static int[] Ints(string list)
    {
        return System.Array.ConvertAll(list.Split(':'), int.Parse);
    }

    public static float[] Floats(string list)
    {
        return System.Array.ConvertAll(list.Split(':'), s => { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); });
    }
}
