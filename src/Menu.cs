using UnityEngine;

/// <summary>
/// The menu scene's root: holds every screen, tracks which menu is current and whether the menus take
/// touches, and opens the queued sale pop-ups on the main screen.
/// </summary>
public class Menu : MonoBehaviour
{
	public static Menu INSTANCE;
	public static bool isTouchable = true;

	public int currentMenuTag = MenuMission.MTag;
	public int preMenuTag = MenuMission.MTag;

	public MenuTopbar mTopbar;
	public GoldEffect goldEffect;
	public MenuShop mShop;
	public MenuArsenal mArsenal;
	public MenuArsenalWeapon mArsenalWeapon;
	public MenuArsenalItem mArsenalItem;
	public MenuUpgrade mUpgrade;
	public MenuBottomBar mBottomBar;
	public MenuMission mMission;
	public MenuDailyWeaponOffer mDailyWeaponOffer;
	public EnergySales mEnergySales;
	public MenuCameraController mCameraController;
	public MenuLoadingController mLoadController;
	public MenuNotice mMenuNotice;
	public MenuRecharge mMenuRecharge;
	public MenuConsume mMenuConsume;
	public MenuBg mBg;
	public MenuGemSales mGemSales;
	public MenuPackageSales mPackageSales;

	void Awake()
	{
		INSTANCE = this;
		Profile.Load();
		AndroidSystem.SetUP();
		IabController.paidAct = Paid;
		// Every menu under this one reports the end of its opening tween here.
		foreach (MenuAbs menu in GetComponentsInChildren<MenuAbs>(true))
		{
			menu.showEndDelegate = ShowEnd;
		}
	}

	/// <summary>
	/// A paid purchase is recorded for the recharge events and what was bought is granted: a
	/// package's rewards, or the gem offer's amount, doubled by the buy-one-get-one gem sale.
	/// </summary>
	void Paid(string type, int index)
	{
		MoneyRecords.INSTANCE.RecordPurchase(type, index);
		if (type == "package" && index == PackageDatas.DayOnceIndex)
		{
			Profile.dayOnceBoughtDay = Profile.Today();
			Profile.UpdateDayOnce();
		}
		string reward = type == "package" ? PackageDatas.alllist[index].rewardString
			: "gold," + CurrencyDatas.gemList[index].amount * (IabController.saleAmount == 1 ? 2 : 1);
		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, reward);
	}

	void ShowEnd(MenuAbs menu)
	{
		preMenuTag = currentMenuTag;
		currentMenuTag = menu.TAG;
		SetTouchable(true);
	}

	public static void SetTouchable(bool touchable)
	{
		isTouchable = touchable;
	}

	public void ReverseTag()
	{
		int tag = currentMenuTag;
		currentMenuTag = preMenuTag;
		preMenuTag = tag;
	}

	void Update()
	{
		// A sale pop-up still fading out would miss its HideEnd if another menu opened now.
		if (!isTouchable || currentMenuTag != mMission.TAG || MessageBox.INSTANCE.rootObj.activeSelf
			|| mGemSales.gameObject.activeSelf || mPackageSales.gameObject.activeSelf)
		{
			return;
		}
		// A queued sale that ended meanwhile would close before it opened.
		if (MenuGemSales.showGem && SaleControl.IsRunning())
		{
			mGemSales.Show(SaleControl.current.index);
		}
		else if (MenuPackageSales.showPack && SaleControl.IsRunning())
		{
			mPackageSales.Show(SaleControl.current.index);
		}
		else if (MessageBoxHalloween.canShow)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_HALLOWEEN, 0, 0, 0);
		}
	}
}
