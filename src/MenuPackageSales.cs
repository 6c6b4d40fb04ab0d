/*
 * Shows a timed real-money package sale with its rewards, a weapon power line and a countdown.
 * Show(int) clamps a slot into 0..3 and reads the package at packageIndex[slot] from
 * PackageDatas.alllist; the same slot picks the reward and power strings. Update refreshes the
 * countdown each unscaled second, and RefreshTimer closes the popup when there is no current sale,
 * when the sale is of type 1, or when time has run out. HideEnd, sent by the fade-out tween,
 * switches off the widgets that Refresh turned on.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuPackageSales : MenuAbs
{
    public const int MTag = 1010;
    public static bool showPack = false;
    /// <summary>
    /// Maps a sale slot (0..3) to a package index in PackageDatas.alllist; allReward and powerStrs
    /// are read with the same slot, so all three must keep the same length and order.
    /// </summary>
    public static int[] packageIndex = new int[] { 0, 3, 4, 5 };
    public override int TAG
    {
        get { return MTag; }
    }

    /// <summary>
    /// Reverse lookup that returns the slot whose entry equals the package index, for example 4
    /// gives 2, and returns -1 when no entry matches.
    /// </summary>
    public static int GetIndexOfPackage(int fpackageIndex)
    {
        for (int i=0;i<packageIndex.Length;i++)
        {
            if (packageIndex[i] == fpackageIndex)
            {
                return i;
            }
        }
        return -1;
    }

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    public UISprite iconSprite;
    public UILabel titleLabel;
    public UISprite ak47Title;
    public UILabel priceLabel;
    public UILabel timeLabel;
    public UISprite clockSprite;
    public UILabel rewardLabel;
    public UILabel word;
    public UILabel maxPower;

    public UISprite leftTopSale;
    public GameObject LightObject;

    private int index;
    private PackageData currentData;

    private List<GameObject> restoreObjects = new List<GameObject>();

    /// <summary>
    /// Reward text for each slot, with blank lines between the items in the label.
    /// </summary>
    string[] allReward = new string[]{
        "g+20\n\nc+2500\n\nv+15",
        "g+50\n\nc+20000\n\nv+100",
        "g+100\n\nc+80000",
        "g+800\n\nc+100000",
    };

    string[] powerStrs = new string[] 
    {
        "AK47 最大火力 [55cc55]600",
        "M4 最大火力 [55cc55]1000",
        "AUG 最大火力 [55cc55]1252",
        "M249 最大火力 [55cc55]1500",
    };

    /// <summary>
    /// Starts at 0.5, so the first countdown refresh comes half a second after opening and then one
    /// each second; unscaled time keeps it going when timeScale changes.
    /// </summary>
    float timer = 0.5f;
    const float refreshInterval = 1f;
    /// <summary>
    /// Two hours in seconds; at or below this the countdown is shown in red.
    /// </summary>
    const float warningRemain = 60 * 60 * 2;

    public void Refresh()
    {
        restoreObjects.Clear();
        restoreObjects.Add(titleLabel.gameObject);
        restoreObjects.Add(ak47Title.gameObject);
        restoreObjects.Add(maxPower.gameObject);
        restoreObjects.Add(clockSprite.gameObject);
        restoreObjects.Add(timeLabel.gameObject);
        // Slot 0 uses the ak47Title sprite as its heading in place of the text title; every other
        // slot shows the package name.
        titleLabel.gameObject.SetActive(index != 0);
        ak47Title.gameObject.SetActive(index == 0);
        maxPower.gameObject.SetActive(true);
        timeLabel.gameObject.SetActive(true);
        clockSprite.gameObject.SetActive(true);
        // The icon follows the package data's packageIndex field rather than the slot number.
        iconSprite.spriteName = ("menu_package_" + currentData.packageIndex);
        iconSprite.MakePixelPerfect();

        leftTopSale.spriteName = "package_duration";
        leftTopSale.MakePixelPerfect();
        priceLabel.text = currentData.price + "元";
        rewardLabel.text = allReward[index];
        word.text = currentData.descript;
        titleLabel.text = currentData.name;
        maxPower.text = powerStrs[index];
        LightObject.transform.localScale = MenuGemSales.GetLightSize(iconSprite);
        RefreshTimer();
    }

    void RefreshTimer()
    {
        // This popup stays open only while the current sale is not of type 1; the gem popup closes
        // on type 0 instead.
        if (SaleControl.current == null || SaleControl.current.saleType == 1)
        {
            Hide();
            return;
        }

        float now = (float)(NoticeDatas.ApplicationNowTime - SaleControl.packageStartTime).TotalSeconds;

        // Example: a 7200 s sale that started 7300 s ago gives -100, which is clamped to 0, and
        // the popup closes.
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
        timer += Time.unscaledDeltaTime;
        if (timer >= refreshInterval)
        {
            timer = 0;
            RefreshTimer();
        }
    }

    public void Show(int index)
    {
        // Clamping keeps an out-of-range slot on the first or last offer; for example, 7 becomes
        // 3.
        this.index = Mathf.Clamp(index, 0, packageIndex.Length - 1);
        currentData = PackageDatas.alllist[packageIndex[this.index]];
        Show();
    }

    public override void Show()
    {
        base.Show();

        Menu.SetTouchable(false);
        showPack = false;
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
        // Fades out from the current alpha, so closing in the middle of the fade-in continues from
        // where it is.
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

        // On success the current sale is cleared and saved so it is not offered again.
        IabController.purchaseSuccessAct = delegate()
        {
            SaleControl.current = null;
            Profile.SetSaleData();
        };
        IabController.saleAmount = 0;
        // The purchase uses the package index mapped from the slot, the same one Refresh
        // displayed.
        IabController.Purchase("package", packageIndex[index]);
        AudioManager.INSTANCE.Play("UI/button2");
    }
}
