using UnityEngine;

/// <summary>
/// The month card: its end (PlayerPrefs "monthCardEnd", Unix ms) and the day of the last claim
/// ("monthCardLastDay", yyyyMMdd) give the rewards that can be received now.
/// </summary>
public class MonthCardController : MonoBehaviour
{
    public static MonthCardController INSTANCE;
    public int canReceiveNumber;

    void Awake()
    {
        INSTANCE = this;
    }

    /// <summary>
    /// 1 while the card runs and today's reward is unclaimed, else 0.
    /// </summary>
    public void LoadData()
    {
        canReceiveNumber = 0;
        long end;
        if (long.TryParse(PlayerPrefs.GetString("monthCardEnd", string.Empty), out end))
        {
            string today = NoticeDatas.ApplicationNowTime.ToString("yyyyMMdd");
            if (NoticeDatas.ApplicationNowTime < NoticeDatas.GetApplicationDate(end) && PlayerPrefs.GetString("monthCardLastDay", string.Empty) != today)
                canReceiveNumber = 1;
        }
    }
}
