/*
 * Offers two energy packs bought with in-game gold rather than real money. Refresh reads both
 * items' configs and works out their discounted prices. BuyBig or BuySmall remembers the chosen
 * item, closes the popup and opens either a gold confirmation box or a not-enough-gold box.
 * BuyEneryEnd adds the remembered item to the profile and, if energy is below its cap, offers to
 * eat food, reopening this popup when there is none.
 */
using UnityEngine;

public class EnergySales : MenuAbs
{
    public const int MTag = 2109;


    public override int TAG
    {
        get { return MTag; }
    }

    public UILabel PriceSmall;
    public UILabel PriceBig;

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    /// <summary>
    /// Filled by Refresh on each Show; the buy methods read these, so the prices charged are the
    /// ones displayed.
    /// </summary>
    ProfileItemData bigItem;
    ProfileItemData smalItem;
    int bigPrice;
    int smalPrice;
    /// <summary>
    /// Set by BuyBig or BuySmall and read by BuyEneryEnd, so one of the buy methods must run before
    /// BuyEneryEnd.
    /// </summary>
    string cacheItemName;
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
    }

    void Refresh()
    {
        bigItem = ProfileItemConfigs.GetItemData("energypackB");
        // Price is cost divided by one plus the discount, truncated and never below 1: cost 100
        // with discount 1 gives 50, and cost 1 with discount 1 gives 1 rather than 0.
        bigPrice = (int)Mathf.Max(1, bigItem.cost/(1+MenuShop.discountData.GetPropsDiscount(bigItem.name)));
        smalItem = ProfileItemConfigs.GetItemData("energypackS");
        smalPrice = (int)Mathf.Max(1, smalItem.cost / (1+MenuShop.discountData.GetPropsDiscount(smalItem.name)));

        PriceBig.text = bigPrice + "g";
        PriceSmall.text = smalPrice +"g";
    }

    public override void Show()
    {
        base.Show();

        Menu.SetTouchable(false);
        MenuGemSales.showGem = false;
        this.gameObject.SetActive(true);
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

        // Focus goes back through ReverseTag alone; this popup stores no earlier tag.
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
        this.gameObject.SetActive(false);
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

    public void BuyBig()
    {
        AudioManager.INSTANCE.Play("UI/button2");
        cacheItemName = bigItem.name;
        // Hide comes first, so this popup is already fading out when the message box opens over
        // it.
        Hide();
        // TAG_BUY_ITEM asks the player to confirm the gold purchase; TAG_NOT_ENOUGH_MONEY is shown
        // when gold is short.
        // BuyItemFromTag lets the message box route the result back here.
        if (Profile.Gold >= bigPrice)
        {
            MessageBox.BuyItemFromTag = TAG;
            MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_ITEM, MessageBox.TYPE_GOLD, bigPrice, bigItem.index);
        }
        else
        {
            MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, MessageBox.TYPE_GOLD, bigPrice,0);
        }
    }

    public void BuySmall()
    {
        AudioManager.INSTANCE.Play("UI/button2");
        
        cacheItemName = smalItem.name;
        Hide();
        if (Profile.Gold >= smalPrice)
        {
            MessageBox.BuyItemFromTag = TAG;
            MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_ITEM, MessageBox.TYPE_GOLD, smalPrice, smalItem.index);
        }
        else
        {
            MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, MessageBox.TYPE_GOLD,smalPrice,0);
        }
    }

    /// <summary>
    /// Adds one of the item picked by the last BuyBig or BuySmall to its count and saves it through
    /// Profile.UpdateItem.
    /// </summary>
    public void BuyEneryEnd()
    {
        
        ProfileItemData item = ProfileItemConfigs.GetItemData(cacheItemName);
        item.count++;
        Profile.UpdateItem(cacheItemName);
        
        if (Profile.Energy < Profile.EnergyMax)
        {
            // If the eat-food box finds no food to use, this reopens the energy sale, bringing the
            // player back to the offer.
            MessageBoxEatFood.EatNoFoodAct = delegate(string packName)
            {
                Menu.INSTANCE.mEnergySales.Show();
            };
            MessageBox.INSTANCE.Show(MessageBox.TAG_EAT_FOOD,0,0,0);
        }
    }
}
