/*
 * Drives the achievement panel: a list of items, a detail area for the checked item, and a button
 * to claim its reward. Each item reports clicks through checkItemDelegate to SetCheck. SetCheck
 * fills the progress bar, reward slots, button and description from Profile.achivRewardState and
 * the item's data. Show fades the panel in and picks an item, and RewardClick records the claim in
 * Profile and redraws. Hide fades the panel out, and HideEnd deactivates it once the tween ends.
 */
using UnityEngine;
using System.Linq;

[Language]
public class MenuAchivement : MenuAbs
{
    public const int MTag = 1001;
    public override int TAG { get { return MTag; } }

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    public UILabel descLabel;
    public UILabel progLabel;
    public UISprite fillSprite;

    public MenuMissionActRewardItem rewardItem1;
    public MenuMissionActRewardItem rewardItem2;
    public MenuMissionActRewardItem rewardItem3;

    public GameObject rewardButtonObj;

    public MenuAchivementItem[] items;

	/// <summary>
	/// True when any item is reached but not yet claimed; only ResetItemsWithoutCheck sets it.
	/// </summary>
	[HideInInspector]
	public bool canReward;

    private MenuAchivementItem checkedItem;
    
    void Awake()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].checkItemDelegate += SetCheck;
        }
    }

    void ResetItems()
    {
        ResetItems(0);
    }

    /// <summary>
    /// Checks the first item that is reached and not yet claimed (any state other than 1), or the
    /// item at defaultCheck if there is none. For example, if only items 2 and 4 qualify, item 2 is
    /// checked. Every item is refreshed first so that isReached is current.
    /// </summary>
    void ResetItems(int defaultCheck)
    {
        int reached = defaultCheck;
        bool isFoundReached = false;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Refresh();
            if (!isFoundReached
                && items[i].isReached
                && Profile.achivRewardState[items[i].achiveIndex, items[i].achiveType] != 1)
            {
                reached = i;
                isFoundReached = true;
            }
        }
        SetCheck(items[reached]);
    }
    
	public void ResetItemsWithoutCheck()
	{
		// Recomputes canReward without changing the checked item or the detail area.
		canReward = false;
		for(int i = 0; i < items.Length; i++)
		{
			items[i].Refresh();
			if(items[i].isReached && 
                Profile.achivRewardState[items[i].achiveIndex, items[i].achiveType] != 1)
				canReward = true;
		}
	}

    void SetCheck(MenuAchivementItem item)
    {
        checkedItem = item;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetChecked(false);
        }
        item.SetChecked(true);

        // Any state of 1 or more counts as claimed: the bar is shown full and the claim button is
        // hidden.
        bool rewarded = Profile.achivRewardState[item.achiveIndex, item.achiveType] >= 1;
        if (rewarded)
        {
            progLabel.text = "已领取";
            fillSprite.fillAmount = 1.0f;
        }
        else
        {
            // Progress shows one decimal place; for example, percent 0.456 becomes 45.6%.
            progLabel.text = (item.percent * 100f).ToString("#0.0") + "%";
            fillSprite.fillAmount = item.percent;
        }

        var data = ProfileAchiveRewardDatas.GetRewardData(item.achiveIndex, item.achiveType);
        rewardItem1.SetReward(data.rwd1Type, data.rwd1Info);
        rewardItem2.SetReward(data.rwd2Type, data.rwd2Info);
        rewardItem3.SetReward(data.rwd3Type, data.rwd3Info);

		if(!rewarded && item.isReached)
		{
			rewardButtonObj.SetActive(true);
		}else
		{
			rewardButtonObj.SetActive(false);
		}

        // achiveType picks the description, and a type outside 0 to 10 leaves the previous text in
        // place.
        switch (item.achiveType)
        {
            case 0:
                descLabel.text = "杀死 " + item.achiveCount + " 僵尸";
                break;
            case 1:
                descLabel.text = "取得 " + item.achiveCount + " 个爆头";
                break;
            case 2:
                descLabel.text = "取得 " + item.achiveCount + " 三连杀";
                break;
            case 3:
                descLabel.text = "取得 " + item.achiveCount + " 五连杀";
                break;
            case 4:
                descLabel.text = "取得 " + item.achiveCount + " 十连杀";
                break;
            case 5:
                descLabel.text = "完成 " + item.achiveCount + " 狙击任务";
                break;
            case 6:
                descLabel.text = "完成 " + item.achiveCount + " 活动赛";
                break;
            case 7:
                descLabel.text = "满血完成 " + item.achiveCount + " 任务";
                break;
            case 8:
                descLabel.text = "使用手枪或霰弹枪完成" + item.achiveCount + "次爆头";
                break;
            case 9:
                descLabel.text = "使用 " + item.achiveCount + "次物品";
                break;
            case 10:
                descLabel.text = "完成本行所有的成就";
                break;
        }
    }

    public override void Show()
    {
        base.Show();
        Menu.SetTouchable(false);
        gameObject.SetActive(true);
        // Touch input is turned off first. The fade then runs from 0 to 1 over 0.2 s and calls
        // ShowEnd on this object by name.
        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);

        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.dampShakTimes = 1.5f;
        scaleTweener.Play(true);

        ResetItems();
    }

    public override void Hide()
    {
        // Fading from the current alpha avoids a jump if Hide interrupts the show fade. HideEnd
        // deactivates the object after 0.15 s.
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);
        AudioManager.INSTANCE.Play("UI/button2");
        Menu.INSTANCE.ReverseTag();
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


    public void RewardClick()
    {
        // checkedItem comes from the last SetCheck, which is also what made the claim button
        // visible.
        var data = ProfileAchiveRewardDatas.GetRewardData(checkedItem.achiveIndex, checkedItem.achiveType);
        
        MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, data.ToString());

        // Marking state 1 and saving before the redraw makes the final SetCheck hide the button
        // and show the item as claimed.
        Profile.achivRewardState[checkedItem.achiveIndex, checkedItem.achiveType] = 1;
        Profile.UpdateAchivStateAll();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Refresh();
        }
        ResetItemsWithoutCheck();
        SetCheck(checkedItem);
        AudioManager.INSTANCE.Play("UI/button1");
    }

    public override void BackClick()
    {
        Hide();
    }

    void Update()
    {
        // The back key is handled only when touch is enabled, no tutorial is running and this menu
        // is current. An open message box is closed first instead of this menu.
        if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable &&
            !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == this.TAG)
        {
            if (MessageBox.INSTANCE.rootObj.activeSelf)
            {
                MessageBox.INSTANCE.BackClick();
            }
            else
            {
                this.BackClick();
            }
        }
    }

    public void AchivementClick()
    {
    }

    public void LearderBoardClick()
    {
    }
}
