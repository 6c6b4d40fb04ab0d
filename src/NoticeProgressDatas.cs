using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Progress of every recharge and spending event, saved in PlayerPrefs.
/// </summary>
public class NoticeProgressDatas
{
    private const string Key = "noticeProgress";
    private static NoticeProgressDatas instance;
    private List<NoticeProgressData> list = new List<NoticeProgressData>();

    /// <summary>
    /// Loaded from PlayerPrefs on first use.
    /// </summary>
    public static NoticeProgressDatas INSTANCE
    {
        get
        {
            if (instance == null)
            {
                instance = new NoticeProgressDatas();
                List<NoticeProgressData> saved = JsonMapper.ToObject<List<NoticeProgressData>>(PlayerPrefs.GetString(Key, string.Empty));
                if (saved != null)
                    instance.list = saved;
            }
            return instance;
        }
    }

    public NoticeProgressData GetData(int noticeID)
    {
        foreach (NoticeProgressData data in list)
        {
            if (data.noticeID == noticeID)
                return data;
        }
        return null;
    }

    /// <summary>
    /// One entry per RECHARGE/CONSUME notice and a TickCounter for each. An entry already kept for
    /// the id is updated in place, so its claims stay; entries of notices missing from this reply
    /// stay too.
    /// </summary>
    public void OnWebNoticeGot()
    {
        foreach (NoticeData notice in NoticeDatas.dataList)
        {
            object obj;
            NoticeDatas.msgObjectDict.TryGetValue(notice.id, out obj);
            NoticeData_Steps steps = obj as NoticeData_Steps;
            if (steps == null)
                continue;
            NoticeProgressData data = GetData(notice.id);
            if (data == null)
            {
                data = new NoticeProgressData();
                data.noticeID = notice.id;
                list.Add(data);
            }
            data.startTime = steps.startTime;
            data.endTime = steps.endTime;
            Array.Resize(ref data.recieved, steps.value.Length);
            TickCounter.Create(data.noticeID + string.Empty, long.Parse(data.endTime));
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString(Key, JsonMapper.ToJson(list));
        PlayerPrefs.Save();
    }
}
