using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

/// <summary>
/// Gems spent and money paid, each kept as "ms,amount" with its time in Unix ms (the clock of
/// NoticeDatas.ApplicationNowTime), saved in PlayerPrefs so the events can sum them over their
/// windows.
/// </summary>
public class MoneyRecords
{
    private const string GemKey = "moneyRecordsGem";
    private const string RMBKey = "moneyRecordsRMB";
    private static MoneyRecords instance;

    private List<string> gemRecords = Load(GemKey);
    private List<string> rmbRecords = Load(RMBKey);

    /// <summary>
    /// Loaded from PlayerPrefs on first use.
    /// </summary>
    public static MoneyRecords INSTANCE
    {
        get
        {
            if (instance == null)
                instance = new MoneyRecords();
            return instance;
        }
    }

    /// <summary>
    /// Gems spent now (a positive count).
    /// </summary>
    public void RecordGem(int gems)
    {
        gemRecords.Add(NowMillis() + "," + gems);
        PlayerPrefs.SetString(GemKey, JsonMapper.ToJson(gemRecords));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A paid purchase now: "package" is PackageDatas.alllist[index], "gold" is
    /// CurrencyDatas.gemList[index].
    /// </summary>
    public void RecordPurchase(string type, int index)
    {
        float price = 0;
        if (type == "package")
            price = PackageDatas.alllist[index].price;
        else if (type == "gold")
            price = CurrencyDatas.gemList[index].price;
        rmbRecords.Add(NowMillis() + "," + price.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString(RMBKey, JsonMapper.ToJson(rmbRecords));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Gems spent from startMs to endMs (Unix ms strings), both ends included.
    /// </summary>
    public float GetGemAmount(string startMs, string endMs)
    {
        return Sum(gemRecords, long.Parse(startMs), long.Parse(endMs));
    }

    /// <summary>
    /// Money paid from startMs to endMs (Unix ms strings), both ends included.
    /// </summary>
    public float GetRMBAmount(string startMs, string endMs)
    {
        return Sum(rmbRecords, long.Parse(startMs), long.Parse(endMs));
    }

    private static float Sum(List<string> records, long start, long end)
    {
        float sum = 0;
        foreach (string record in records)
        {
            string[] parts = record.Split(',');
            long time = long.Parse(parts[0]);
            if (time >= start && time <= end)
                sum += float.Parse(parts[1], CultureInfo.InvariantCulture);
        }
        return sum;
    }

    /// <summary>
    /// NoticeDatas.ApplicationNowTime back to Unix ms, undoing GetApplicationDate's zone hours.
    /// </summary>
    private static long NowMillis()
    {
        DateTime epoch = new DateTime(1970, 1, 1);
        return (long)(NoticeDatas.ApplicationNowTime.AddHours(-NoticeController.TimeZone) - epoch).TotalMilliseconds;
    }

    private static List<string> Load(string key)
    {
        List<string> list = JsonMapper.ToObject<List<string>>(PlayerPrefs.GetString(key, string.Empty));
        return list != null ? list : new List<string>();
    }
}
