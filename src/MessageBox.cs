/*
 * Drives one shared modal dialog. Show stores a tag, a money type, an amount and an index,
 * ResetLayout turns on the one sub-panel for that tag and fills its text, and ShowLayout fades the
 * root in. Sub-panel buttons call OKClick or CancelClick, which fade the box out and then, by the
 * same stored tag, charge the player, open shop pages or refresh other menu screens. The confirmed
 * flag ties these together: clicks are ignored until the fade-in's ShowEnd callback clears it, and
 * the first accepted click sets it again.
 */
using UnityEngine;

[Language]
public class MessageBox : MenuAbs
{
    /// <summary>
    /// Money type passed to Show; it picks the currency word in GetTypeChar, the balance OKClick
    /// charges for weapon purchases, and the shop page TAG_NOT_ENOUGH_MONEY opens.
    /// </summary>
    public const int TYPE_CASH = 0;
    public const int TYPE_GOLD = 1;
    public const int TYPE_SILVER = 2;

    // for the point of confirm
    public const int TAG_NOT_ENOUGH_MONEY = 0;
    /// <summary>
    /// Tags are only compared in the switches of ResetLayout, OKClick and CancelClick, so the gaps
    /// between values mean nothing; a tag with no case in ResetLayout shows the root with every
    /// sub-panel off.
    /// </summary>
    public const int TAG_BUY_WEAPON = 1;
    public const int TAG_EQUIP_WEAPON = 2;
    public const int TAG_EQUIP_WEAPON_ARSENAL = 3;
    public const int TAG_BUY_ITEM = 4;
    public const int TAG_EQUIP_ITEM = 5;
    public const int TAG_NOT_EQUIP_RIGHT = 10;
    public const int TAG_BUY_FEATURE_WEAPON = 20;
    public const int TAG_EAT_FOOD = 30;
    public const int TAG_ENERGY_IS_FULL = 31;
    public const int TAG_ENERGY_IS_NOT_ENOUGH = 32;
    public const int TAG_LEVEL_UP = 40;
    public const int TAG_SUGGESTION = 50;
    public const int TAG_BUY_WEAPON_DAILY_OFFER = 51;
    public const int TAG_CANCEL_WEAPON_DAILY_OFFER = 52;
    public const int TAG_REWARD = 100;
    public const int TAG_UNLOCK_TEXTURE = 110;
    public const int TAG_UPGRADE_GUN_END = 120;
    public const int TAG_NEW_COMER_REWARD = 130;
    public const int TAG_RATE_LOW = 140;
    public const int TAG_REFRESH_ACTIVITY = 150;
    public const int TAG_ENERGY_UPGRADE = 160;
    public const int TAG_HALLOWEEN = 170;

    /// <summary>
    /// Snapshot of the last Show arguments; OKClick and CancelClick read these later, so a second
    /// Show before the click replaces what the click acts on.
    /// </summary>
    private int mTag;
    private int mType;
    private int mCount;
    private int mIndex;
    private GameObject mObj;
    private System.Action okAction;

    public GameObject rootObj;
    /// <summary>
    /// Fades the panel alpha and, by method name, calls ShowEnd or HideEnd on this object when each
    /// fade finishes.
    /// </summary>
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;
    public Transform bgTrans;
    public CameraShakeEffect shakeEffect;

    /// <summary>
    /// One sub-panel per dialog kind; ResetLayout deactivates every one of these before activating
    /// the one its tag needs, and mConfirmClose also serves the energy-full and warning tags.
    /// </summary>
    public MessageBoxConfirm mConfirm;
    public MessageBoxEquipGun mEquipGun;
    public MessageBoxEquipItem mEquipItem;
    public MessageBoxConfirmClose mConfirmClose;
    public MessageBoxEatFood mEatFood;
    public MessageBoxLevelUp mLevelUp;
    public MessageBoxSuggestion mSuggestion;
    public MessageBoxReward mReward;
    public MessageBoxTextureUnlocked mTexture;
    public MessageBoxUpgradeEnd mUpgradeEnd;
    public MessageBoxNewComerReward mNewComerReward;
    public MessageBoxRateLow mRateLow;
    public MessageBoxRefreshCoolDown mCoolDown;
    public MessageBoxNoEnergy mNoEnergy;
    public MessageBoxConfirmClose mEnergyUpgrade;
    public MessageBoxHalloween mHalloween;

    /// <summary>
    /// Set in Awake; every sub-panel reaches the dialog through it, so this component must have
    /// woken before any of them is clicked.
    /// </summary>
    public static MessageBox INSTANCE = null;

    /// <summary>
    /// Starts true so clicks are ignored until the first fade-in ends; ShowEnd clears it and
    /// HideLayout sets it again, so one shown dialog handles at most one OK or Cancel.
    /// </summary>
    private bool confirmed = true;
    /// <summary>
    /// Free text that only ShowWithMsg assigns; ResetLayout hands it to the reward, texture-unlock
    /// and upgrade-end panels, and OKClick passes it to UpgradeGunEnd.
    /// </summary>
    private string msg = string.Empty;

    /// <summary>
    /// Set by the caller before a TAG_BUY_ITEM dialog; MenuArsenalItem.MTag and
    /// EnergySales.MTag choose which screen gets the purchase callback in OKClick.
    /// </summary>
    public static int BuyItemFromTag;

    /// <summary>
    /// Replaces the OK callback; the four-argument Show and ShowWithMsg reset it to null, so call
    /// this after them, while the five-argument Show leaves it as set.
    /// </summary>
    public void SetAction(System.Action act)
    {
        this.okAction = act;
    }


    public void Show(int messageTag, int moneyType, int moneyCount, int itemIndex)
    {
        this.okAction = null;
        Show(messageTag, moneyType, moneyCount, itemIndex, null);
    }

    public void ShowWithMsg(int messageTag, int moneyType, int moneyCount, int itemIndex, string msg)
    {
        this.okAction = null;
        this.msg = msg;
        Show(messageTag, moneyType, moneyCount, itemIndex, null);
    }

    /// <summary>
    /// Same as Show, but with a callback that OKClick runs after its tag handling.
    /// </summary>
    public void ShowWithAction(int messageTag, int moneyType, int moneyCount, int itemIndex, System.Action okAction)
    {
        this.okAction = okAction;
        Show(messageTag, moneyType, moneyCount, itemIndex, null);
    }

    /// <summary>
    /// ResetLayout must run before ShowLayout so the right sub-panel is already active and filled
    /// when the fade-in starts.
    /// </summary>
    public void Show(int messageTag, int moneyType, int moneyCount, int itemIndex, GameObject obj)
    {
        mTag = messageTag;
        mType = moneyType;
        mCount = moneyCount;
        mIndex = itemIndex;
        this.mObj = obj;

        ResetLayout();
        ShowLayout();
    }

    private void ResetLayout()
    {
        mConfirm.gameObject.SetActive(false);
        mEquipGun.gameObject.SetActive(false);
        mConfirmClose.gameObject.SetActive(false);
        mEquipItem.gameObject.SetActive(false);
        mEatFood.gameObject.SetActive(false);
        mLevelUp.gameObject.SetActive(false);
        mSuggestion.gameObject.SetActive(false);
        mReward.gameObject.SetActive(false);
        mTexture.gameObject.SetActive(false);
        mUpgradeEnd.gameObject.SetActive(false);
        mNewComerReward.gameObject.SetActive(false);
        mRateLow.gameObject.SetActive(false);
        mCoolDown.gameObject.SetActive(false);
        mNoEnergy.gameObject.SetActive(false);
        mEnergyUpgrade.gameObject.SetActive(false);
        mHalloween.gameObject.SetActive(false);

        // Every dialog starts from the same background scale of 1.1, whatever tag it shows.
        bgTrans.localScale = new Vector3(1.1f, 1.1f, 1f);

        switch (mTag)
        {
            case TAG_NOT_ENOUGH_MONEY:
                mConfirm.gameObject.SetActive(true);
                string title = "缺少 " + GetTypeChar(mType);
                string content = "是否购买?";
                if (mType == TYPE_SILVER) //当活动商店里的道具不足时
                {
                    content = "从宝箱获取";
                }
                mConfirm.SetText(title, content);
                AudioManager.INSTANCE.Play("Effect/error");
                break;
            case TAG_BUY_WEAPON:
            case TAG_BUY_WEAPON_DAILY_OFFER:
                mConfirm.gameObject.SetActive(true);
                title = "购买枪支";
                // The bracketed hex code is label colour markup, so the amount prints in white;
                // with mCount 300 and TYPE_GOLD the content is 花费 [ffffff]300宝石.
                content = "花费 [ffffff]" + mCount + GetTypeChar(mType);
                mConfirm.SetText(title, content);
                break;
            case TAG_BUY_ITEM:
                mConfirm.gameObject.SetActive(true);
                title = "购买物品";
                // The currency word is fixed to gems whatever mType is, matching OKClick, which
                // charges gold for this tag.
                content = "花费 [ffffff]" + mCount + "宝石";
                mConfirm.SetText(title, content);
                break;
            case TAG_EQUIP_ITEM:
                mEquipItem.gameObject.SetActive(true);
                // The item to equip is read from the arsenal item screen, which must hold the
                // chosen name before this tag is shown.
                mEquipItem.itemName = Menu.INSTANCE.mArsenalItem.itemName;
                title = "装备道具";
                content = "点击以装备道具";
                mEquipItem.SetText(title, content);
                break;
            case TAG_EQUIP_WEAPON:
                mEquipGun.gameObject.SetActive(true);
                // The weapon name comes from the upgrade screen here and from the arsenal screen
                // in the next case; OKClick refreshes the equip state of the matching screen.
                mEquipGun.weaponName = Menu.INSTANCE.mUpgrade.weaponName;
                title = "装备武器";
                content = "点击以装备武器";
                mEquipGun.SetText(title, content);
                break;
            case TAG_EQUIP_WEAPON_ARSENAL:
                mEquipGun.gameObject.SetActive(true);
                mEquipGun.weaponName = Menu.INSTANCE.mArsenalWeapon.weaponName;
                title = "装备武器";
                content = "点击以装备武器";
                mEquipGun.SetText(title, content);
                break;
            case TAG_NOT_EQUIP_RIGHT:
                mConfirmClose.gameObject.SetActive(true);
                mConfirmClose.SetText("警告", "TEST", "GO");
                break;
            case TAG_BUY_FEATURE_WEAPON:
                mConfirm.gameObject.SetActive(true);
                title = "购买武器";
                content = "花费 [ffffff]" + mCount + GetTypeChar(mType);
                mConfirm.SetText(title, content);
                break;
            case TAG_EAT_FOOD:
                mEatFood.gameObject.SetActive(true);
                break;
            case TAG_ENERGY_IS_FULL:
                mConfirmClose.gameObject.SetActive(true);
                mConfirmClose.SetText("!!!", "体力已经补满");
                break;
            case TAG_ENERGY_IS_NOT_ENOUGH:
                mNoEnergy.gameObject.SetActive(true);
                break;
            case TAG_LEVEL_UP:
                mLevelUp.gameObject.SetActive(true);
                // Level-up rewards are granted when the dialog appears, not on OK: 3 gold, energy
                // refilled to the maximum, and the top bar redrawn.
                Profile.UpdateGold(3);
                Profile.Energy = Profile.EnergyMax;
                Profile.UpdateEnergy();
                Menu.INSTANCE.mTopbar.RefreshMoney();
                Menu.INSTANCE.mTopbar.ResetEnergy();
                Menu.INSTANCE.mTopbar.ResetExp();
                break;
            case TAG_SUGGESTION:
                mSuggestion.gameObject.SetActive(true);
                AudioManager.INSTANCE.Play("Effect/error");
                break;
            case TAG_CANCEL_WEAPON_DAILY_OFFER:
                mConfirm.gameObject.SetActive(true);
                title = "确认放弃";
                content = "每日特惠，取消后不再打折";
                mConfirm.SetText(title, content);
                break;
            case TAG_REWARD:
                mReward.SetReward(msg);
                break;
            case TAG_UNLOCK_TEXTURE:
                mTexture.SetGun(msg, 2);
                AudioManager.INSTANCE.Play("Bg/win");
                break;
            case TAG_UPGRADE_GUN_END:
                mUpgradeEnd.gameObject.SetActive(true);
                // mIndex reaches the upgrade-end panel along with msg, and OKClick later sends
                // both to UpgradeGunEnd.
                mUpgradeEnd.Set(msg, mIndex);
                break;
            case TAG_NEW_COMER_REWARD:
                mNewComerReward.gameObject.SetActive(true);
                mNewComerReward.Show();
                break;
            case TAG_RATE_LOW:
                mRateLow.gameObject.SetActive(true);
                break;
            case TAG_REFRESH_ACTIVITY:
                mCoolDown.gameObject.SetActive(true);
                // The text embeds mCount in white, and OKClick charges exactly that many gold for
                // this tag.
                mCoolDown.Set("花费 [ffffff]" + mCount + "[-]宝石刷新活动");
                break;
            case TAG_ENERGY_UPGRADE:
                mEnergyUpgrade.gameObject.SetActive(true);
                break;

			case TAG_HALLOWEEN:
			mHalloween.gameObject.SetActive(true);
			break;
        }
    }

    /// <summary>
    /// Fades the box out first, then acts on the stored tag, then runs okAction; the confirm, equip
    /// and food panels all come through here.
    /// </summary>
    public void OKClick()
    {
        // Drops clicks that arrive while the fade-in runs or after this dialog has already handled
        // one.
        if (confirmed)
        {
            return;
        }

        HideLayout();

        switch (mTag)
        {
            // Opens the shop page for the missing currency; any type other than cash or gold, such
            // as silver, opens the package page.
            case TAG_NOT_ENOUGH_MONEY:
                if (mType == TYPE_CASH)
                {
                    Menu.INSTANCE.mShop.ShowCash();
                }
                else if (mType == TYPE_GOLD)
                {
                    Menu.INSTANCE.mShop.ShowGold();
                }
                else
                {
                    // 打开银币购买面板
                    Menu.INSTANCE.mShop.ShowPackage();
                }
                break;
            case TAG_BUY_WEAPON:
                if (mType == TYPE_CASH)
                {
                    Profile.UpdateCash(-mCount);
                    // The effect size follows the price, using integer division and capped at 30:
                    // cash 450 gives 4, cash 80 gives 0, gold 50 gives 16, and silver 100 gives
                    // 50, capped to 30.
                    Menu.INSTANCE.goldEffect.Show(Mathf.Min(mCount / 100,30));
                }
                else if (mType == TYPE_GOLD)
                {
                    Profile.UpdateGold(-mCount);
                    Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(mCount / 3, 30));
                }
                else
                {
                    Profile.UpdateSilver(-mCount);
                    Menu.INSTANCE.goldEffect.ShowSilver(Mathf.Min(mCount / 2, 30));
                }
                Menu.INSTANCE.mTopbar.RefreshMoney();
                Menu.INSTANCE.mArsenalWeapon.BuyWeaponEnd();
                RecordUtil.recordEvent("BUY_WEAPON", Menu.INSTANCE.mArsenalWeapon.weaponName + ";" + mType);
                break;
            case TAG_BUY_ITEM:
                // This tag always charges gold, whatever mType was; the jewel effect shows one per
                // unit of cost, up to 10.
                Profile.UpdateGold(-mCount);
                Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(mCount, 10));
                Menu.INSTANCE.mTopbar.RefreshMoney();
                Debug.Log(BuyItemFromTag);
                // BuyItemFromTag picks the screen that finishes the purchase; a value matching
                // neither tag only deducts gold and records the event.
                if (BuyItemFromTag == MenuArsenalItem.MTag)
                {
                    Menu.INSTANCE.mArsenalItem.BuyItemEnd();
                }
                else if (BuyItemFromTag == EnergySales.MTag)
                {
                    Menu.INSTANCE.mEnergySales.BuyEneryEnd();
                }
                RecordUtil.recordEvent("BUY_ITEM", Menu.INSTANCE.mArsenalItem.itemName);
                break;
            case TAG_EQUIP_WEAPON:
                // Profile already holds the new slot, since the panel's Gun1Click or Gun2Click set
                // it before calling here; this step removes the previews and camera, then
                // refreshes the equip markers.
                mEquipGun.HideWeapons();
                Menu.INSTANCE.mCameraController.HideCameraGun3();
                Menu.INSTANCE.mBottomBar.bUpgradeWeapon.ResetEquip();
                Menu.INSTANCE.mUpgrade.weaponInfos.SetEquip(mEquipGun.weaponName);
                break;
            case TAG_EQUIP_ITEM:
                Menu.INSTANCE.mArsenalItem.EquipItemEnd();
                break;
            case TAG_EQUIP_WEAPON_ARSENAL:
                mEquipGun.HideWeapons();
                Menu.INSTANCE.mCameraController.HideCameraGun3();
                Menu.INSTANCE.mBottomBar.bArsenalWeapon.ResetEquip();
                Menu.INSTANCE.mArsenalWeapon.weaponInfos.ResetEquip(mEquipGun.weaponName);
                break;
            case TAG_BUY_FEATURE_WEAPON:
                Profile.UpdateGold(-mCount);
                // Rounded up here, unlike the plain division used for weapons: 50 gold gives
                // CeilToInt(16.67) = 17 jewels, capped at 30.
                Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(Mathf.CeilToInt(mCount / 3f), 30));
                Menu.INSTANCE.mTopbar.RefreshMoney();
                Menu.INSTANCE.mArsenal.arsenalFeature.BuyFeatureWeaponEnd();
                RecordUtil.recordEvent("BUY_FEATURE_WEAPON", Menu.INSTANCE.mArsenal.arsenalFeature.weaponData.WEAPON_ID);
                break;
            case TAG_ENERGY_IS_NOT_ENOUGH:
                Menu.INSTANCE.mEnergySales.Show();
                break;
            case TAG_SUGGESTION:
                Menu.INSTANCE.mMission.StartGame();
                break;
            case TAG_BUY_WEAPON_DAILY_OFFER:
                if (mType == TYPE_CASH)
                {
                    Profile.UpdateCash(-mCount);
                    Menu.INSTANCE.goldEffect.Show(Mathf.Min(mCount / 100, 30));
                }
                else if (mType == TYPE_GOLD)
                {
                    Profile.UpdateGold(-mCount);
                    Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(mCount / 3, 30));
                }
                else
                {
                    Profile.UpdateSilver(-mCount);
                    Menu.INSTANCE.goldEffect.ShowSilver(Mathf.Min(mCount / 2, 30));
                }
                Menu.INSTANCE.mTopbar.RefreshMoney();
                Menu.INSTANCE.mDailyWeaponOffer.BuyWeaponEnd();
                RecordUtil.recordEvent("BUY_DAILYOFFER_WEAPON", Menu.INSTANCE.mDailyWeaponOffer.weaponName);
                break;
            case TAG_CANCEL_WEAPON_DAILY_OFFER:
                Menu.INSTANCE.mDailyWeaponOffer.Hide();
                break;
            case TAG_UNLOCK_TEXTURE:
                Menu.INSTANCE.mUpgrade.TextureClick(2);
                break;
            case TAG_UPGRADE_GUN_END:
                Menu.INSTANCE.mMission.UpgradeGunEnd(msg, mIndex);
                break;
            case TAG_EAT_FOOD:
                // Refreshes item info only while the arsenal item screen is the current menu.
                if (Menu.INSTANCE.currentMenuTag == MenuArsenalItem.MTag)
                {
                    Menu.INSTANCE.mArsenalItem.ResetInfo();
                }
                break;
            case TAG_RATE_LOW:
                MailController.SendMail();
                break;
            case TAG_REFRESH_ACTIVITY:
                Profile.UpdateGold(-mCount);
                Menu.INSTANCE.mTopbar.RefreshMoney();
                // Clamp keeps at least one jewel in the effect even at zero cost: 0 gives 1, 45
                // gives 30.
                Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Clamp(mCount, 1, 30));
                RecordUtil.recordEvent("ACTIVITY_REFRESH", mCount + string.Empty);
                break;
            default:
                break;
        }
    
        // okAction runs last, after hiding has begun and the tag's own work is done.
        if (okAction != null)
        {
            okAction();
        }
    }

    /// <summary>
    /// Hides the box and undoes only what showing set up: equip tags drop the preview weapons and
    /// camera, food refreshes item info, and every other tag just closes; okAction is not run here.
    /// </summary>
    public void CancelClick()
    {
        if (confirmed)
        {
            return;
        }

        HideLayout();

        switch (mTag)
        {
            case TAG_NOT_ENOUGH_MONEY:
                break;
            case TAG_BUY_WEAPON:
                break;
            case TAG_EQUIP_WEAPON:
                mEquipGun.HideWeapons();
                Menu.INSTANCE.mCameraController.HideCameraGun3();
                break;
            case TAG_EQUIP_WEAPON_ARSENAL:
                mEquipGun.HideWeapons();
                Menu.INSTANCE.mCameraController.HideCameraGun3();
                break;
            case TAG_EAT_FOOD:
                if (Menu.INSTANCE.currentMenuTag == MenuArsenalItem.MTag)
                {
                    Menu.INSTANCE.mArsenalItem.ResetInfo();
                }
                break;

        }
    }

    /// <summary>
    /// Returns the currency word for a money type; any value outside the three types falls through
    /// to the default string.
    /// </summary>
    private string GetTypeChar(int moneyType)
    {
        switch (moneyType)
        {
            case TYPE_CASH:
                return "金币";
            case TYPE_GOLD:
                return "宝石";
            case TYPE_SILVER:
                return "银币";
            default:
                return "c";
        }
    }

    private string GetTypeCharChinese(int moneyType)
    {
        switch (moneyType)
        {
            case TYPE_CASH:
                return "金币";
            case TYPE_GOLD:
                return "宝石";
            case TYPE_SILVER:
                return "银币";
            default:
                return "c";
        }
    }

    /// <summary>
    /// Runs before any Start, so panels can use INSTANCE as soon as they are clicked.
    /// </summary>
    void Awake()
    {
        INSTANCE = this;
    }

    /// <summary>
    /// Blocks menu touches until ShowEnd, fades the root from alpha 0 to 1, and plays the scale
    /// tween alongside; ShowEnd is looked up by name, so renaming it breaks the callback.
    /// </summary>
    void ShowLayout()
    {
        Menu.SetTouchable(false);
        rootObj.SetActive(true);
        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.Play(true);

        scaleTweener.dampLog = 2f;
        scaleTweener.dampShakTimes = 1f;
        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.Play(true);
    }

    /// <summary>
    /// Sets confirmed at once so further clicks are dropped, then fades from the panel's current
    /// alpha down to 0; HideEnd runs when that fade finishes.
    /// </summary>
    void HideLayout()
    {
        confirmed = true;
        panelTweener.from = panelTweener.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.Play(true);
    }

    /// <summary>
    /// Called by the fade-in tween; only from here do clicks count and menu touches return.
    /// </summary>
    public void ShowEnd()
    {
        confirmed = false;
        Menu.SetTouchable(true);
    }

    /// <summary>
    /// Called by the fade-out tween; deactivating the root hides the active sub-panel with it.
    /// </summary>
    public void HideEnd()
    {
        rootObj.SetActive(false);
    }

    /// <summary>
    /// Back acts as Cancel, including the confirmed guard, and adds a button sound.
    /// </summary>
    public override void BackClick()
    {
        CancelClick();
        AudioManager.INSTANCE.Play("UI/button2");
    }
}
