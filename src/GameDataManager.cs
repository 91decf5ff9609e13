using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Int lists kept in PlayerPrefs as one comma-separated string per key. Each write is saved at
/// once. A missing key reads as an empty list, never null.
/// </summary>
public static class GameDataManager
{
    public static List<int> GetIntList(string key)
    {
        List<int> list = new List<int>();
        string str = PlayerPrefs.GetString(key, "");
        if (str != "")
        {
            foreach (string s in str.Split(','))
            {
                list.Add(int.Parse(s));
            }
        }
        return list;
    }

    public static void SetIntList(string key, List<int> list)
    {
        PlayerPrefs.SetString(key, string.Join(",", list));
        PlayerPrefs.Save();
    }
}
