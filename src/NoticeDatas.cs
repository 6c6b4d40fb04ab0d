using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The notices from the server (or the cached reply), their images, the contact info and the
/// application clock.
/// </summary>
public class NoticeDatas
{
    public static List<NoticeData> dataList = new List<NoticeData>();
    /// <summary>
    /// Notice id → its object: NoticeData_Steps for RECHARGE and CONSUME, the folder name (string)
    /// for FESTIVAL.
    /// </summary>
    public static Dictionary<int, object> msgObjectDict = new Dictionary<int, object>();
    public static ContactData contactData = new ContactData();
    public static bool HaveNewNotice;
    public static bool isOnload;
    public static bool isLoaded;
    /// <summary>
    /// Set by NoticeController from the local clock, then from the server's time.
    /// </summary>
    public static DateTime ApplicationLaunchTime = DateTime.Now;
    private static Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

    public static DateTime ApplicationNowTime
    {
        get
        {
            return ApplicationLaunchTime.AddSeconds(Time.realtimeSinceStartup);
        }
    }

    /// <summary>
    /// Unix ms to the server's local time (UTC plus NoticeController.TimeZone hours).
    /// </summary>
    public static DateTime GetApplicationDate(long ms)
    {
        return CommonTools.FromJavaMillis(ms).AddHours(NoticeController.TimeZone);
    }

    public static List<NoticeData> GetDatas()
    {
        return dataList;
    }

    /// <summary>
    /// Reads a JSON array of notices. Empty text (nothing cached) is no notices; bad text logs and
    /// leaves none; it never throws.
    /// </summary>
    public static void MapJson(string json)
    {
        List<NoticeData> list = new List<NoticeData>();
        Dictionary<int, object> dict = new Dictionary<int, object>();
        try
        {
            JsonData root = JsonMapper.ToObject(json == string.Empty ? "[]" : json);
            for (int i = 0; i < root.Count; i++)
            {
                string one = root[i].ToJson();
                NoticeData data = JsonMapper.ToObject<NoticeData>(one);
                if (data.noticeContent == null)
                    data.noticeContent = string.Empty;
                if (data.noticeImage == null)
                    data.noticeImage = string.Empty;
                NoticeType type = data.GetNoticeType();
                if (type == NoticeType.RECHARGE || type == NoticeType.CONSUME)
                {
                    dict[data.id] = JsonMapper.ToObject<NoticeData_Steps>(one);
                }
                else if (type == NoticeType.FESTIVAL)
                    dict[data.id] = (string)root[i]["folder"];
                list.Add(data);
            }
        }
        catch (Exception e)
        {
            Debug.Log("NoticeDatas.MapJson: " + e.Message);
            list.Clear();
            dict.Clear();
        }
        dataList = list;
        msgObjectDict = dict;
    }

    /// <summary>
    /// Folder names of the FESTIVAL notices, e.g. "shengdan".
    /// </summary>
    public static List<string> GetFestivalPackageNames()
    {
        List<string> result = new List<string>();
        foreach (NoticeData data in dataList)
        {
            if (data.GetNoticeType() == NoticeType.FESTIVAL && msgObjectDict.ContainsKey(data.id))
                result.Add((string)msgObjectDict[data.id]);
        }
        return result;
    }

    /// <summary>
    /// The image loaded for a notice's noticeImage url, or null.
    /// </summary>
    public static Texture GetTexture(string name)
    {
        Texture texture;
        textures.TryGetValue(name, out texture);
        return texture;
    }

    public static void SetTexture(string name, Texture texture)
    {
        textures[name] = texture;
    }
}
