using System;
using UnityEngine;

/// <summary>
/// One achievement button of MenuAchivement: row achiveIndex, type achiveType (0–10).
/// </summary>
public class MenuAchivementItem : MonoBehaviour
{
    /// <summary>
    /// Type 10 is reached when the other ten of its row are.
    /// </summary>
    public const int ALL_TYPE = 10;

    public int achiveIndex;
    public int achiveType;
    public int achiveCount;
    public bool isReached;
    public float percent;

    public GameObject checkedObj;
    public UILabel countLabel;

    public Action<MenuAchivementItem> checkItemDelegate;

    /// <summary>
    /// Reads the target from the table and the progress from the Profile's counters.
    /// </summary>
    public void Refresh()
    {
        achiveCount = ProfileAchiveRewardDatas.GetRewardData(achiveIndex, achiveType).count;
        int progress;
        if (achiveType == ALL_TYPE)
        {
            progress = 0;
            for (int type = 0; type < ALL_TYPE; type++)
            {
                if (Profile.achivCounters[type] >= ProfileAchiveRewardDatas.GetRewardData(achiveIndex, type).count)
                {
                    progress++;
                }
            }
        }
        else
        {
            progress = Profile.achivCounters[achiveType];
        }
        isReached = progress >= achiveCount;
        percent = achiveCount > 0 ? Mathf.Clamp01((float)progress / achiveCount) : 1f;
        if (countLabel != null)
        {
            countLabel.text = achiveCount.ToString();
        }
    }

    public void SetChecked(bool isChecked)
    {
        if (checkedObj != null)
        {
            checkedObj.SetActive(isChecked);
        }
    }

    public void Click()
    {
        if (checkItemDelegate != null)
        {
            checkItemDelegate(this);
        }
    }
}
