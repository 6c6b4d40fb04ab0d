/*
 * Shows a panel of tiered rewards for money recharged during one timed event. SetData binds the
 * event's progress record, looks up its step table and hooks the event's countdown; Show fades the
 * panel in and calls Refresh, which rebuilds one ProgressRewardItem row per step from the recharge
 * total between the event's start and end times. Reward marks a step as received, saves, and
 * redraws that row. The countdown colours the remaining-time label and, when it ends, disables the
 * activity entry and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuRecharge : MenuAbs
{
    public const int MTag = 1123;
    public const string notice = "活动时间：{0}至{1}";
    public override int TAG
    {
        get
        {
            return MTag;
        }
    }
    public NoticeProgressData rechargeData;
    public NoticeData_Steps rechargeItemData;
    public UIPanel panel;
    public TweenUIPanels panelTweener;
    public TweenScale scaleTweener;


    /// <summary>
    /// Rows created by Refresh, in step order, so list[i] is the row for step i and Reward can
    /// update it by index.
    /// </summary>
    public List<ProgressRewardItem> list = new List<ProgressRewardItem>();

    public GameObject progressPrefab;

    public UILabel labelRemainTime;
    public UIGrid progressGrid;
    public UILabel labelCurrentAmount;
    public UILabel labelTime;
    private float lastRefreshTime = -1;

    private Color grey = new Color(0.7f, 0.7f, 0.7f);
    /// <summary>
    /// Seconds left before Update asks the grid to lay out again; zero or less means no layout is
    /// pending.
    /// </summary>
    private float repositionCount = 0;

    private ChinaAct act;
    private void Awake()
    {

    }


    public void Refresh()
    {
        int size = list.Count;
        // Rows are destroyed from the end so indices stay valid while the list is walked; the list
        // is then cleared so it holds no destroyed objects.
        for (int i = size - 1; i >= 0; i--)
        {
            Destroy(list[i].gameObject);
        }
        list.Clear();
        if (rechargeItemData == null) return;
        size = rechargeItemData.value.Length;
        float rechargeAmount = MoneyRecords.INSTANCE.GetRMBAmount(rechargeData.startTime, rechargeData.endTime);
        for (int i = 0; i < size; i++)
        {
            ProgressRewardItem item = (Instantiate(progressPrefab) as GameObject).GetComponent<ProgressRewardItem>();
            // Step i reads both value[i] and recieved[i], so the received flags must have at least
            // as many entries as the step table; a nonzero flag means the reward was claimed.
            item.SetData(i, rechargeAmount, float.Parse(rechargeItemData.value[i].Amount), rechargeItemData.value[i].Reward, rechargeData.recieved[i] != 0);
            item.gameObject.SetActive(true);
            // Each clone takes the prefab's parent and local transform, so it starts where the
            // template sits until the grid repositions it.
            item.transform.parent = progressPrefab.transform.parent;
            item.transform.localPosition = progressPrefab.transform.localPosition;
            item.transform.localScale = progressPrefab.transform.localScale;
            item.transform.localRotation = progressPrefab.transform.localRotation;
            list.Add(item);
        }
        progressGrid.repositionNow = true;
        // Arms a second grid layout about half a second after the one just requested; when the
        // step table is null, the early return leaves no layout pending.
        repositionCount = 0.5f;
        labelTime.text = string.Format(notice, NoticeDatas.GetApplicationDate(long.Parse(rechargeData.startTime)).ToString("yyyy.MM.dd HH:mm"), NoticeDatas.GetApplicationDate(long.Parse(rechargeData.endTime)).ToString("yyyy.MM.dd HH:mm"));
        labelCurrentAmount.text = rechargeAmount + "元";
    }

    void Reset()
    {
    }

    /// <summary>
    /// The flag is set before Save so that the saved data includes the claim; the row is then
    /// redrawn with received true, which hides its claim button and shows the claimed marker.
    /// </summary>
    public void Reward(int index)
    {
        MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, rechargeItemData.value[index].Reward);
        rechargeData.recieved[index] = 1;
        NoticeProgressDatas.INSTANCE.Save();
        float rechargeAmount = MoneyRecords.INSTANCE.GetRMBAmount(rechargeData.startTime, rechargeData.endTime);
        list[index].SetData(index, rechargeAmount, float.Parse(rechargeItemData.value[index].Amount), rechargeItemData.value[index].Reward, rechargeData.recieved[index] != 0);
        act.HaveNew();
    }

    /// <summary>
    /// Also subscribes to the event's countdown in TickCounter.map, once however often it is called.
    /// </summary>
    public bool SetData(NoticeProgressData fData, ChinaAct fact)
    {
        act = fact;
        rechargeData = fData;
        rechargeItemData = (NoticeData_Steps)NoticeDatas.msgObjectDict[fData.noticeID];
        if (rechargeData != null && fData != null)
        {
            // The event ID is turned into a string to look up its countdown.
            TickCounter tc = TickCounter.map[rechargeData.noticeID + string.Empty];
            // Removing a handler that is not subscribed does nothing, so remove-then-add leaves
            // exactly one subscription of each handler.
            tc.TickAction -= TickAction;
            tc.EndAction -= EndAction;
            tc.TickAction += TickAction;
            tc.EndAction += EndAction;
        }
        return rechargeData != null && rechargeItemData != null;
    }

    void TickAction(int t, string s)
    {
        labelRemainTime.text = s;
        // More than 600 (10 * 60) shows grey; 600 or less shows red. Example: t = 601 is grey, t =
        // 600 is red.
        if (t > 10 * 60)
            labelRemainTime.color = grey;
        else
            labelRemainTime.color = Color.red;
    }

    /// <summary>
    /// When the event ends, the entry is disabled and the panel closes if it is open.
    /// </summary>
    void EndAction(string s)
    {
        act.SetActAvailable(false);
        if (gameObject.activeSelf)
            Hide();
    }

    public override void Show()
    {
        base.Show();
        Reset();
        // Touch input is turned off while the panel opens.
        Menu.SetTouchable(false);
        gameObject.SetActive(true);
        panelTweener.from = 0f;
        panelTweener.to = 1f;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        // The tweener calls ShowEnd by name on this object when the 0.2 second fade-in finishes.
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);
        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.dampShakTimes = 1.5f;
        scaleTweener.Play(true);
        Refresh();
    }

    public override void Hide()
    {
        // The fade-out starts from the current alpha, so hiding during a fade-in does not jump to
        // fully visible first.
        panelTweener.from = panel.alpha;
        panelTweener.to = 0f;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);
        // Runs right away, not after the 0.15 second fade; HideEnd deactivates the object once the
        // fade ends.
        Menu.INSTANCE.ReverseTag();
    }

    public void CloseClick()
    {
        Hide();
        AudioManager.INSTANCE.Play("UI/button2");
    }
    public override void BackClick()
    {
        CloseClick();
    }

    public void ShowEnd()
    {
        if (showEndDelegate != null)
        {
            showEndDelegate(this);
        }
    }
    public void HideEnd()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Escape acts only when touch is on, no tutorial is running and this menu's tag is the
        // current one; an open message box is closed first instead of this panel.
        if (Input.GetKeyDown(KeyCode.Escape))
            if (Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
            {
                if (MessageBox.INSTANCE.rootObj.activeSelf)
                    MessageBox.INSTANCE.BackClick();
                else
                    BackClick();
            }
        if (repositionCount > 0)
        {
            // Counts down by frame time; with 0.5 and frames of 0.02 seconds, the layout runs on
            // the 25th frame.
            repositionCount -= Time.deltaTime;
            if (repositionCount <= 0)
                progressGrid.repositionNow = true;
        }
    }
}
