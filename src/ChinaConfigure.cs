/*
 * Reads the shipped configuration once from a JSON text asset into static fields. CheckLoad must
 * run before the fields hold anything but their empty or false defaults.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// The shipped settings (Resources/china_configure), read once.
/// </summary>
public class ChinaConfigure
{
    public static string GameName = string.Empty;
    public static string VersionName = string.Empty;
    public static bool HaveQQ;
    public static bool HaveWeiXin;
    private static bool isLoaded;

    public static void CheckLoad()
    {
        if (isLoaded)
            return;
        // Set before reading, so later calls return at once even if this read threw.
        isLoaded = true;
        TextAsset asset = Resources.Load<TextAsset>("china_configure");
        JsonData data = JsonMapper.ToObject(asset.text);
        GameName = (string)data["GameName"];
        VersionName = (string)data["VersionName"];
        HaveQQ = (bool)data["HaveQQ"];
        HaveWeiXin = (bool)data["HaveWeiXin"];
    }
}
