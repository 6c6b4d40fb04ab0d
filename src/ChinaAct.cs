using UnityEngine;

/// <summary>
/// Entry button of the recharge or spending event (type RECHARGE or CONSUME): opens its panel and
/// shows its "new" mark while a step can be claimed.
/// </summary>
public class ChinaAct : MonoBehaviour
{
    public NoticeType type;
    public GameObject newObject;
    private float lastTime = -1f;

    void Update()
    {
        // The amounts change outside this entry, so the mark is checked about once a second.
        if (Mathf.Abs(Time.realtimeSinceStartup - lastTime) > 1f)
        {
            lastTime = Time.realtimeSinceStartup;
            HaveNew();
        }
    }

    public void Click()
    {
        NoticeProgressData data = GetData();
        if (data == null)
            return;
        AudioManager.INSTANCE.Play("UI/button2");
        if (type == NoticeType.RECHARGE)
        {
            if (Menu.INSTANCE.mMenuRecharge.SetData(data, this))
                Menu.INSTANCE.mMenuRecharge.Show();
        }
        else
        {
            if (Menu.INSTANCE.mMenuConsume.SetData(data, this))
                Menu.INSTANCE.mMenuConsume.Show();
        }
    }

    /// <summary>
    /// Shows newObject while some step is reached and unclaimed.
    /// </summary>
    public void HaveNew()
    {
        bool haveNew = false;
        NoticeProgressData data = GetData();
        if (data != null)
        {
            NoticeData_Steps steps = NoticeDatas.msgObjectDict[data.noticeID] as NoticeData_Steps;
            float amount = type == NoticeType.RECHARGE
                ? MoneyRecords.INSTANCE.GetRMBAmount(data.startTime, data.endTime)
                : MoneyRecords.INSTANCE.GetGemAmount(data.startTime, data.endTime);
            for (int i = 0; i < steps.value.Length; i++)
            {
                if (amount >= float.Parse(steps.value[i].Amount) && data.recieved[i] == 0)
                    haveNew = true;
            }
        }
        newObject.SetActive(haveNew);
    }

    /// <summary>
    /// Once the notices are in, true while the event of this entry's type runs by the server's
    /// clock.
    /// </summary>
    public bool IsRunning()
    {
        NoticeProgressData data = GetData();
        System.DateTime now = NoticeDatas.ApplicationNowTime;
        return data != null && now >= NoticeDatas.GetApplicationDate(long.Parse(data.startTime))
            && now < NoticeDatas.GetApplicationDate(long.Parse(data.endTime));
    }

    public void SetActAvailable(bool available)
    {
        gameObject.SetActive(available);
    }

    /// <summary>
    /// The progress of the first notice of this entry's type, or null until
    /// NoticeProgressDatas.OnWebNoticeGot has made its entry and countdown.
    /// </summary>
    private NoticeProgressData GetData()
    {
        foreach (NoticeData notice in NoticeDatas.dataList)
        {
            if (notice.GetNoticeType() == type)
            {
                if (!TickCounter.map.ContainsKey(notice.id + string.Empty))
                    return null;
                return NoticeProgressDatas.INSTANCE.GetData(notice.id);
            }
        }
        return null;
    }
}
