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
		IabController.paidAct = MoneyRecords.INSTANCE.RecordPurchase;
		// Every menu under this one reports the end of its opening tween here.
		foreach (MenuAbs menu in GetComponentsInChildren<MenuAbs>(true))
		{
			menu.showEndDelegate = ShowEnd;
		}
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
		if (MenuGemSales.showGem && SaleControl.current != null)
		{
			mGemSales.Show(SaleControl.current.index);
		}
		else if (MenuPackageSales.showPack && SaleControl.current != null)
		{
			mPackageSales.Show(SaleControl.current.index);
		}
		else if (MessageBoxHalloween.canShow)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_HALLOWEEN, 0, 0, 0);
		}
	}
}
