using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The channel's province list from the server's channel_config, cached in PlayerPrefs.
/// </summary>
public class ProvinceDatas
{
    private const string Key = "provinceData";
    public static List<string> list = new List<string>();

    public static void Load()
    {
        MapJson(ref list, PlayerPrefs.GetString(Key, string.Empty));
    }

    public static void Save()
    {
        PlayerPrefs.SetString(Key, JsonMapper.ToJson(list));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads a JSON array of province names into target; false (target kept) on empty or bad text.
    /// </summary>
    public static bool MapJson(ref List<string> target, string json)
    {
        try
        {
            List<string> result = JsonMapper.ToObject<List<string>>(json);
            if (result == null)
                return false;
            target = result;
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("ProvinceDatas: " + e.Message);
            return false;
        }
    }
}
