/*
 * Shows a general package offer chosen by whichever code sets currentData before Show, with a
 * countdown for festival packs. Refresh lays out the popup one of two ways: festival packs show
 * the clock and time label, and other packs move the word label to wordPosition. Update ticks the
 * countdown once per real second for festival packs. RefreshTime closes the popup and fires
 * autoHideAct once, either when time runs out or when no data is set. HideEnd undoes the widget
 * changes, and Hide returns menu focus to the menu recorded at Show.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NormalPackSales : MenuAbs
{
    public const int MTag = 2104;

    public override int TAG
    {
        get { return MTag; }
    }

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    public UISprite iconSprite;
    public UILabel title;
    public UILabel rewardLabel;
    public UILabel costLabel;
    public UILabel timeLabel;
    public UILabel word;
    public GameObject LightObject;
    public UISprite clockSprite;
    public UISprite leftTopSale;

    public Vector3 wordPosition;

    Vector3 savedWordPosition;
    /// <summary>
    /// Must be set before Show and left unchanged until HideEnd, because both Refresh and HideEnd
    /// branch on its dependOnFestival flag to move and restore the word label.
    /// </summary>
    public PackageData currentData;

    List<GameObject> restoreObjects = new List<GameObject>();

    /// <summary>
    /// One-shot callback run when the offer closes itself by timing out; it is cleared after
    /// running, so callers set it again for each showing.
    /// </summary>
    public static Action autoHideAct;

    void Refresh()
    {
        restoreObjects.Clear();

        
        // Festival packs keep the word label in place and show the clock; other packs shift the
        // label to wordPosition and save its old place for HideEnd.
        if (currentData.dependOnFestival)
        {
            timeLabel.gameObject.SetActive(true);
            clockSprite.gameObject.SetActive(true);
        }
        else
        {
            savedWordPosition = word.transform.localPosition;
            word.transform.localPosition = wordPosition;
        }

        title.gameObject.SetActive(true);

        restoreObjects.Add(timeLabel.gameObject);
        restoreObjects.Add(clockSprite.gameObject);
        restoreObjects.Add(title.gameObject);

        
        title.text = currentData.name;
        word.text = currentData.descript;
        iconSprite.spriteName = "menu_package_" + currentData.packageIndex;
        iconSprite.MakePixelPerfect();

        leftTopSale.spriteName = "package_duration";
        leftTopSale.MakePixelPerfect();

        rewardLabel.text = CommonTools.ConvertRewardString(currentData.rewardString);
        costLabel.text = currentData.price + "元";
        LightObject.transform.localScale = MenuGemSales.GetLightSize(iconSprite);

        if (currentData.dependOnFestival)
        {
            RefreshTime();
        }
    }

    /// <summary>
    /// Starting at -1 makes the first Update refresh at once, since realtimeSinceStartup + 1 is
    /// always at least 1.
    /// </summary>
    float lastRefreshTime = -1;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial&& Menu.INSTANCE.currentMenuTag == TAG)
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

        if (currentData.dependOnFestival && Mathf.Abs(Time.realtimeSinceStartup - lastRefreshTime) >= 1f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            RefreshTime();
        }
    }

    private void RefreshTime()
    {
        if (currentData != null)
        {
            // Packs without a duration keep the label as it is and never close themselves.
            if (!currentData.haveDuration)
            {
                return;
            }
            // Seconds since the package started, floored at 0 so that a future start counts as
            // none passed; a 3600 s pack started 3000 s ago has 600 s left.
            int durationPassed = (int)(NoticeDatas.ApplicationNowTime - currentData.startDateValue).TotalSeconds;
            durationPassed = Mathf.Max(0, durationPassed);
            int durationLeft = (int)currentData.duration - durationPassed;

            if (durationLeft <= 0)
            {
                Hide();
                if (autoHideAct != null)
                {
                    autoHideAct();
                    // Cleared after the call, so the callback runs only for the first timeout even
                    // if RefreshTime runs again.
                    autoHideAct = null;
                }
            }

            timeLabel.text = CommonTools.FormatTime(durationLeft);
        }
        else
        {
            Hide();
            if (autoHideAct != null)
            {
                autoHideAct();
                autoHideAct = null;
            }
        }
    }

    /// <summary>
    /// Previous menu tag, restored in Hide before ReverseTag.
    /// </summary>
    int lastPre = -1;
    public override void Show()
    {
        base.Show();
        lastPre = Menu.INSTANCE.preMenuTag;
        Menu.SetTouchable(false);
        MenuGemSales.showGem = false;
        this.gameObject.SetActive(true);
        this.enabled = true;

        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = this.gameObject;
        panelTweener.Play(true);



        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.duration = 0.35f;
        scaleTweener.dampShakTimes = 1.1f;
        scaleTweener.Play(true);
        Refresh();
    }

    public override void Hide()
    {
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = this.gameObject;
        panelTweener.Play(true);

        Menu.INSTANCE.currentMenuTag = lastPre;
        Menu.INSTANCE.ReverseTag();
    }

    public void ShowEnd()
    {
        if (CurrentTag != TAG)
        {
            return;
        }
        if (showEndDelegate != null)
        {
            showEndDelegate(this);
        }
    }

    public void HideEnd()
    {
        if (CurrentTag != TAG)
        {
            return;
        }
        this.gameObject.SetActive(false);
        this.enabled = false;

        foreach (GameObject obj in restoreObjects)
        {
            obj.SetActive(false);
        }
        // Same test as in Refresh, so the label is put back only when Refresh moved it.
        if (!currentData.dependOnFestival)
        {
            word.transform.localPosition = savedWordPosition;
        }
    }

    public void CloseClick()
    {
        if (CurrentTag != TAG)
        {
            return;
        }
        Hide();
        AudioManager.INSTANCE.Play("UI/button2");
    }

    public override void BackClick()
    {
        if (CurrentTag != TAG)
        {
            return;
        }
        CloseClick();
    }

    public void BuyClick()
    {
        if (CurrentTag != TAG)
        {
            return;
        }

        AudioManager.INSTANCE.Play("UI/button2");
        // Packs that allow repeat buying stay open after the click so the player can buy again;
        // all other packs close first.
        if (!currentData.multiBuy)
        {
            Hide();
        }
        
        IabController.purchaseSuccessAct = delegate()
        {
            // On success the sale is cleared and saved, and the mission left bar is refreshed to
            // reflect the purchase.
            SaleControl.current = null;
            Profile.SetSaleData();
            Menu.INSTANCE.mMission.leftbar.Refresh();
        };
        IabController.saleAmount = 0;
        IabController.Purchase("package", currentData.packageIndex);
    }

}
