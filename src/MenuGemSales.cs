/*
 * Shows a timed gem sale: a real-money offer that grants the gem amount twice, with a countdown to
 * the end of the sale. Show(int) picks a gem entry through gemIndex, then Show fades and scales
 * the popup in, and Refresh fills the labels and the timer. Update ticks once per unscaled second
 * into RefreshTimer, which closes the popup when there is no current sale, when the sale is of
 * type 0, or when its time has run out. The shared SaleControl state drives both the countdown and
 * whether the offer stays open.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuGemSales : MenuAbs
{
    public const int MTag = 1011;
    /// <summary>
    /// Show clears this flag, and the other sale popups clear it as well when they open.
    /// </summary>
    public static bool showGem = false;
    public override int TAG
    {
        get { return MTag; }
    }

    /// <summary>
    /// Maps a sale slot to an entry in CurrencyDatas.gemList; Show clamps the slot into 0..3.
    /// </summary>
    public static int[] gemIndex = new int[] { 0, 2, 3, 6 };
    
    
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

    private int index;
    private CurrencyData gemData;

    private List<GameObject> restoreObjects = new List<GameObject>();

    /// <summary>
    /// Starts at 0.5, so the first tick in Update comes half a second after enabling and then one
    /// each second.
    /// </summary>
    float timer = 0.5f;
    const float refreshInterval = 1f;
    /// <summary>
    /// Two hours in seconds (7200); at or below this the countdown turns red.
    /// </summary>
    const float warningRemain = 60 * 60 * 2;

    public void Refresh()
    { 
        restoreObjects.Clear();
        restoreObjects.Add(timeLabel.gameObject);
        restoreObjects.Add(clockSprite.gameObject);
        restoreObjects.Add(title.gameObject);
        title.gameObject.SetActive(true);
        clockSprite.gameObject.SetActive(true);
        timeLabel.gameObject.SetActive(true);

        title.text = "宝石促销";
        word.text = "超低折扣！买一送一！只此一次！";
        // Shows the amount twice, as base and bonus: an amount of 100 reads 100g, then +100g.
        rewardLabel.text = gemData.amount + "g\n\n+" + gemData.amount + "g";
        costLabel.text = gemData.price + "元";

        // Sprite number is the gem index plus one, capped at 6: index 2 gives menu_gold_3, and
        // index 7 gives menu_gold_6.
        iconSprite.spriteName = "menu_gold_" + Mathf.Min(gemData.index+1, 6);
        iconSprite.MakePixelPerfect();

        leftTopSale.spriteName = "package_duration";
        leftTopSale.MakePixelPerfect();
        LightObject.transform.localScale = GetLightSize(iconSprite);
        RefreshTimer();
    }

    /// <summary>
    /// Scales the glow behind an icon to the icon's smaller side: a 120 by 90 icon gives 90 / 60 *
    /// 0.5 = 0.75 on all three axes. Abs keeps a negative (mirrored) scale from giving a negative
    /// size.
    /// </summary>
    public static Vector3 GetLightSize(UISprite icon)
    {
        Vector3 size = icon.transform.localScale;
        float rate = Mathf.Min(Mathf.Abs(size.x), Mathf.Abs(size.y));
        rate = rate/60*0.5f;
        return new Vector3(rate, rate, rate);
    }

    void RefreshTimer()
    {
        if (SaleControl.current == null || SaleControl.current.saleType == 0)
        {
            Hide();
            return;
        }

        float now = (float)(NoticeDatas.ApplicationNowTime - SaleControl.packageStartTime).TotalSeconds;

        // Example: an 86400-second sale that started 80000 s ago leaves 6400 s, which is under two
        // hours, so the label turns red.
        float remain = SaleControl.current.duration - now;
        if (remain <= 0)
        {
            remain = 0;
            Hide();
        }

        timeLabel.text = CommonTools.FormatTime((int)remain);
        if (remain <= warningRemain)
        {                        
            timeLabel.color = Color.red;
        }
        else
        {                       
            timeLabel.color = Color.white;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == TAG)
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

        // Unscaled time keeps the countdown running when Time.timeScale is changed or set to 0.
        timer += Time.unscaledDeltaTime;
        if (timer >= refreshInterval)
        {
            timer = 0;
            RefreshTimer();
        }
    }

    public void Show(int findex)
    {
        // Out-of-range slots are clamped: -1 picks slot 0, and 9 picks slot 3.
        index = Mathf.Clamp(findex, 0, gemIndex.Length - 1);
        gemData = CurrencyDatas.gemList[gemIndex[index]];
        Show();
    }

    public override void Show()
    {
        base.Show();

        Menu.SetTouchable(false);
        showGem = false;
        MenuPackageSales.showPack = false;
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

        IabController.saleAmount = 1;
        IabController.purchaseSuccessAct = delegate()
        {
            // Clearing SaleControl.current makes RefreshTimer close this popup on its next tick;
            // SetSaleData saves the cleared state.
            SaleControl.current = null;
            Profile.SetSaleData();
        };
        IabController.Purchase("gold", gemData.index);
        AudioManager.INSTANCE.Play("UI/button2");
    }

}
