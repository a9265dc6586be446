using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Random player names from Data/NameData/NameSettings: a first name and a last name column.
/// </summary>
public class NameSettingData
{
    private static List<string> _firstNames;
    private static List<string> _lastNames;

    public static string GetRandomName()
    {
        if (_firstNames == null)
        {
            _firstNames = new List<string>();
            _lastNames = new List<string>();
            foreach (string[] datas in DataTable.Read("Data/NameData/NameSettings"))
            {
                _firstNames.Add(datas[0]);
                _lastNames.Add(datas[1]);
            }
        }
        return _firstNames[Random.Range(0, _firstNames.Count)] + " " + _lastNames[Random.Range(0, _lastNames.Count)];
    }
}
