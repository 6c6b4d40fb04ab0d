/*
 * Shows the once-a-day package offer as a popup and starts its in-app purchase. Show loads the
 * package from PackageDatas, fades and scales the panel in, then Refresh fills the labels and
 * switches some shared widgets on or off. HideEnd, sent by the fade-out tween, undoes those widget
 * changes and puts the moved word label back. Hide returns menu focus to the menu that was current
 * before Show. The click handlers and the Escape key act only while this menu's tag is the current
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayOnceSales : MenuAbs
{
    public const int MTag = 2102;


    public override int TAG
    {
        get { return MTag; }
    }

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    public UISprite leftTopSale;
    public UISprite iconSprite;
    public UILabel title;
    public UILabel reward;
    public UILabel word;
    public UILabel price;
    public GameObject LightObject;

    public Vector3 wordPosition;

    public GameObject icon1;
    
    public PackageData data;
    private int packageIndex = PackageDatas.DayOnceIndex;

    Vector3 savedWordPosition;

    /// <summary>
    /// Widgets that Refresh switches on and HideEnd switches off again, so the shared layout is
    /// left as it was found.
    /// </summary>
    List<GameObject> restoreObjects = new List<GameObject>();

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
    }

    void Refresh()
    {
        iconSprite.gameObject.SetActive(false);
        // Refresh runs once per Show, so this holds the label's layout position until HideEnd
        // restores it.
        savedWordPosition = word.transform.localPosition;
        restoreObjects.Clear();

        restoreObjects.Add(title.gameObject);
        restoreObjects.Add(icon1);
        icon1.SetActive(true);
        title.gameObject.SetActive(true);

        title.text = data.name;
        word.text = data.descript;
        price.text = data.price + "元";        
        reward.text = CommonTools.ConvertRewardString(data.rewardString);

        leftTopSale.spriteName = "package_day_once";
        leftTopSale.MakePixelPerfect();
        LightObject.transform.localScale = MenuGemSales.GetLightSize(iconSprite);
        word.transform.localPosition = wordPosition;
    }

    /// <summary>
    /// Tag of the previous menu, taken in Show and written back to currentMenuTag in Hide so that
    /// ReverseTag returns to it.
    /// </summary>
    int lastPre = -1;
    public override void Show()
    {
        base.Show();
        lastPre = Menu.INSTANCE.preMenuTag;
        data = PackageDatas.alllist[packageIndex];
        
        Menu.SetTouchable(false);
        MenuGemSales.showGem = false;
        this.gameObject.SetActive(true);
        this.enabled = true;

        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        // The tween sends ShowEnd by name to eventReceiver when the fade-in ends, so both fields
        // are set before Play.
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
        // Starts from the panel's present alpha, so closing during the fade-in fades down from
        // where it is rather than jumping to full opacity.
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
        // A late tween callback that arrives after another menu has taken focus does nothing.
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
        iconSprite.gameObject.SetActive(true);
        word.transform.localPosition = savedWordPosition;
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
		Hide();
        // The success action is one static slot shared by the sale popups, so each purchase sets
        // its own just before calling Purchase.
        IabController.purchaseSuccessAct = null;
        IabController.purchaseSuccessAct = delegate()
        {
            Menu.INSTANCE.mMission.leftbar.Refresh();
        };

        // The package sales pass 0 here, while the gem sale passes 1.
        IabController.saleAmount = 0;
        IabController.Purchase("package", packageIndex);

    }
}
