/*
 * Tests the sale screens by driving the scene as a player would. Each test starts a quiet main
 * screen, calls menu handlers by object path with Host.Call, advances frames, and checks labels,
 * colours, active states, the current menu tag, balances and recorded payments. Purchases grant
 * nothing until IabController.SetPaidForTest(true) is called; before that, Buy only closes the
 * screen. Most tests end by requiring PlayerLoop.exceptions to be empty, so an error thrown inside
 * any frame fails the test.
 */
using System;
using UnityEngine;
using Xunit;

public class SalesTests
{
	/// <summary>
	/// Left-bar object that holds the sale buttons and the DayOnceClick, SaleClick and PackClick
	/// handlers.
	/// </summary>
	const string LeftBar = "Menu/mMission/leftbar";

	static float PaidAroundNow()
	{
		// The window runs from one day before now to one day after, in Unix milliseconds; day is
		// 86,400,000.
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), day = 24 * 3600 * 1000L;
		// The bounds are passed as decimal strings; the result is the amount paid in that window.
		return MoneyRecords.INSTANCE.GetRMBAmount((now - day).ToString(), (now + day).ToString());
	}

	static T Open<T>(string path) where T : Component
	{
		// Looks the object up by scene path and returns its T component.
		return Host.Find(path).GetComponent<T>();
	}

	// Unpaid, nothing is granted; paid, the bundle is granted and its button is gone until the next day.
	[Fact]
	public void DayOnceBundleShowsPackage14AndCanBeBoughtOnceADay()
	{
		TestHost.StartQuiet();
		int cash = Profile.Cash;
		Host.Call(LeftBar, "DayOnceClick");
		// Fifteen frames let the menu open before its labels are read.
		TestHost.Frames(15);
		DayOnceSales sales = Open<DayOnceSales>("Menu/DayOnceSales");
		Assert.Equal(DayOnceSales.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.Equal("每日特惠", sales.title.text);
		Assert.Equal("每天只能购买一次！", sales.word.text);
		Assert.Equal("1元", sales.price.text);
		Assert.Equal("g+20\n\nc+2500", sales.reward.text);
		Host.Call("Menu/DayOnceSales", "BuyClick");
		TestHost.Frames(15);
		Assert.False(sales.gameObject.activeSelf);
		Assert.Equal(MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		// An unpaid Buy leaves cash unchanged, records no payment and keeps the button.
		Assert.Equal(cash, Profile.Cash);
		Assert.Equal(0f, PaidAroundNow());
		GameObject button = Host.Find(LeftBar + "/dayOnceButton");
		Assert.True(button.activeSelf);
		// From here on, purchases count as paid.
		IabController.SetPaidForTest(true);
		Host.Call(LeftBar, "DayOnceClick");
		TestHost.Frames(15);
		Host.Call("Menu/DayOnceSales", "BuyClick");
		TestHost.Frames(1);
		Assert.Equal(cash + 2500, Profile.Cash);
		Assert.False(button.activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
		// Restart keeps the same data path, so the purchase survives and the button stays hidden.
		TestHost.Restart();
		TestHost.RunUntil(() => !NoticeDatas.isOnload);
		Assert.False(Host.Find(LeftBar + "/dayOnceButton").activeSelf);
		// Moving the launch time one day later brings the button back within a frame.
		NoticeDatas.ApplicationLaunchTime = NoticeDatas.ApplicationLaunchTime.AddDays(1);
		TestHost.Frames(1);
		Assert.True(Host.Find(LeftBar + "/dayOnceButton").activeSelf);
	}

	// Once the sale's time is up its button goes, and neither it nor an ended festival bundle opens.
	[Fact]
	public void EndedSaleLeavesNoButtonAndOpensNothing()
	{
		TestHost.StartQuiet();
		// The arguments are strings here: type 1 (gem sale), slot 2 and a 2 s duration, in the
		// order StartSale(type, slot, seconds) takes them below.
		Host.Call("SaleControl", "StartSale", "1", "2", "2");
		TestHost.Frames(15);
		Assert.Equal(MenuGemSales.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.True(Host.Find(LeftBar + "/saleButton").activeSelf);
		TestHost.Frames(60);
		Assert.False(Host.Find(LeftBar + "/saleButton").activeSelf);
		Host.Call(LeftBar, "SaleClick");
		PackageData festival = PackageDatas.alllist[8];
		// Setting the start to duration seconds ago puts the festival window already at its end.
		festival.startDateValue = NoticeDatas.ApplicationNowTime.AddSeconds(-festival.duration);
		Host.Call(LeftBar, "PackClick", "8");
		TestHost.Frames(15);
		Assert.False(Host.Find("Menu/mGemSales").activeSelf);
		Assert.False(Host.Find("Menu/NormalPackSales").activeSelf);
		Assert.Equal(MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		// Input must not be left locked after the refused openings.
		Assert.True(Menu.isTouchable);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Every festival bundle counts down its own window, not the one shown before it.
	[Fact]
	public void FestivalBundlesShowTheirOwnCountdown()
	{
		TestHost.StartQuiet();
		foreach (PackageData festival in PackageDatas.alllist.FindAll(p => p.dependOnFestival))
		{
			// Each bundle starts now, so its label should show its whole duration.
			festival.startDateValue = NoticeDatas.ApplicationNowTime;
			Host.Call(LeftBar, "PackClick", festival.packageIndex.ToString());
			TestHost.Frames(15);
			// The cast drops any fractional seconds before formatting.
			Assert.Equal(CommonTools.FormatTime((int)festival.duration), Host.Find("Menu/NormalPackSales/timeLabel").GetComponent<UILabel>().text);
			Host.Call("Menu/NormalPackSales", "CloseClick");
			TestHost.Frames(15);
		}
	}

	// A started sale opens on the main screen on the nearest slot (gem slot 9 is gemList[6], 518;
	// package slot -1 is package 0, 6); a sale of the other type closes it and opens its own.
	[Theory]
	[InlineData(1, 9, "Menu/mGemSales", MenuGemSales.MTag, "costLabel", "518元", "Menu/mPackageSales", MenuPackageSales.MTag)]
	[InlineData(0, -1, "Menu/mPackageSales", MenuPackageSales.MTag, "priceLabel", "6元", "Menu/mGemSales", MenuGemSales.MTag)]
	public void StartedSaleOpensAndGivesWayToTheOtherType(int type, int slot, string path, int tag, string label, string price, string other, int otherTag)
	{
		TestHost.StartQuiet();
		// 3 * 3600 gives a 10800 s sale.
		SaleControl.StartSale(type, slot, 3 * 3600);
		TestHost.Frames(15);
		Assert.Equal(tag, Menu.INSTANCE.currentMenuTag);
		Assert.Equal(price, Host.Find(path + "/" + label).GetComponent<UILabel>().text);
		Assert.Equal("2:59:59", Host.Find(path + "/timeLabel").GetComponent<UILabel>().text);
		Assert.True(Host.Find(LeftBar + "/saleButton").activeSelf);
		// 1 - type swaps 0 and 1, so the second sale is always of the other type.
		SaleControl.StartSale(1 - type, 1, 3 * 3600);
		TestHost.Frames(45);
		Assert.False(Host.Find(path).activeSelf);
		Assert.Equal(otherTag, Menu.INSTANCE.currentMenuTag);
		Assert.True(Host.Find(other).activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// A 3 h sale aged by some seconds: red at 2 h left or less, closed once none is left.
	[Theory]
	[InlineData(1, 3500, false, true)]
	[InlineData(1, 3700, true, true)]
	[InlineData(1, 10900, true, false)]
	[InlineData(0, 3500, false, true)]
	[InlineData(0, 3700, true, true)]
	[InlineData(0, 10900, true, false)]
	public void CountdownTurnsRedAtTwoHoursAndClosesAtTheEnd(int type, int age, bool red, bool open)
	{
		TestHost.StartQuiet();
		SaleControl.StartSale(type, 0, 3 * 3600);
		TestHost.Frames(15);
		// Moving the start back by age leaves 10800 - age seconds. For 3500 that is 7300, above
		// 7200, so the label is white. For 3700 it is 7100, so red. For 10900 it is below zero, so
		// the screen closes.
		SaleControl.packageStartTime = SaleControl.packageStartTime.AddSeconds(-age);
		TestHost.Frames(45);
		string path = type == 1 ? "Menu/mGemSales" : "Menu/mPackageSales";
		Assert.Equal(red ? Color.red : Color.white, Host.Find(path + "/timeLabel").GetComponent<UILabel>().color);
		Assert.Equal(open, Host.Find(path).activeSelf);
		// The screen counts as open exactly when the menu is not back on the mission menu.
		Assert.Equal(open, Menu.INSTANCE.currentMenuTag != MenuMission.MTag);
		Assert.True(Menu.isTouchable);
		Assert.Empty(PlayerLoop.exceptions);
	}

	/// <summary>
	/// A festival bundle with 2 s left shows "00:02", closes itself, runs autoHideAct exactly once,
	/// and does not reopen afterwards.
	/// </summary>
	[Fact]
	public void FestivalBundleClosesAtItsEndRunningAutoHideActOnce()
	{
		TestHost.StartQuiet();
		PackageData festival = PackageDatas.alllist[8];
		Assert.True(festival.dependOnFestival && festival.haveDuration);
		// A start of 2 - duration seconds from now leaves 2 s of the window.
		festival.startDateValue = NoticeDatas.ApplicationNowTime.AddSeconds(2 - festival.duration);
		int hidden = 0;
		// The hide action is replaced by a counter so its calls can be counted.
		NormalPackSales.autoHideAct = delegate { hidden++; };
		Host.Call(LeftBar, "PackClick", "8");
		TestHost.Frames(15);
		NormalPackSales sales = Open<NormalPackSales>("Menu/NormalPackSales");
		Assert.Equal(NormalPackSales.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.Equal("00:02", sales.timeLabel.text);
		TestHost.Frames(60);
		Assert.False(sales.gameObject.activeSelf);
		Assert.Equal(MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.Equal(1, hidden);
		Host.Call(LeftBar, "PackClick", "8");
		TestHost.Frames(15);
		Assert.False(sales.gameObject.activeSelf);
		// The refused reopening must not run the hide action a second time.
		Assert.Equal(1, hidden);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Package 1 closes on Buy and puts the moved word label back; package 2 (multi-buy) stays open.
	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void NormalBundleMovesItsWordAndBuyClosesUnlessMultiBuy(int package, bool staysOpen)
	{
		TestHost.StartQuiet();
		NormalPackSales sales = Open<NormalPackSales>("Menu/NormalPackSales");
		Vector3 layout = new Vector3(5, 5, 0);
		// (5, 5, 0) is the layout position the word should return to on close.
		sales.word.transform.localPosition = layout;
		// Opening a bundle should move the word to this position.
		sales.wordPosition = new Vector3(0, 50, 0);
		Host.Call(LeftBar, "PackClick", package.ToString());
		TestHost.Frames(15);
		Assert.Equal(sales.wordPosition, sales.word.transform.localPosition);
		Host.Call("Menu/NormalPackSales", "BuyClick");
		TestHost.Frames(15);
		Assert.Equal(staysOpen, sales.gameObject.activeSelf);
		// Closing restores the layout position; a screen that stays open keeps the moved word.
		Assert.Equal(staysOpen ? sales.wordPosition : layout, sales.word.transform.localPosition);
		Assert.Equal(staysOpen ? NormalPackSales.MTag : MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Gem slot 1 is gemList[2] (30 for 330 gems, doubled by the gem sale); package slot 1 is package 3
	// (12 for 50 gems); bundle 0 costs 6 for 20 gems.
	[Theory]
	[InlineData(1, "Menu/mGemSales", 30f, 30 + 660)]
	[InlineData(0, "Menu/mPackageSales", 12f, 30 + 50)]
	[InlineData(1, "Menu/NormalPackSales", 6f, 30 + 20)]
	public void PaidPurchaseGrantsItClearsTheSaleAndRecordsThePrice(int type, string path, float price, int gold)
	{
		TestHost.StartQuiet();
		SaleControl.StartSale(type, 1, 3 * 3600);
		// The bundle screen opens over the gem sale that was just started.
		if (path == "Menu/NormalPackSales")
		{
			Host.Call(LeftBar, "PackClick", "0");
		}
		TestHost.Frames(15);
		IabController.SetPaidForTest(true);
		Host.Call(path, "BuyClick");
		TestHost.Frames(45);
		Assert.Null(SaleControl.current);
		Assert.False(Host.Find(LeftBar + "/saleButton").activeSelf);
		Assert.Equal(price, PaidAroundNow());
		// Gold is the starting 30 plus the reward, e.g. 30 + 660 for 330 gems doubled.
		Assert.Equal(gold, Profile.Gold);
		Assert.Equal(gold.ToString(), Menu.INSTANCE.mTopbar.goldLabel.text);
		Assert.Empty(PlayerLoop.exceptions);
		// Gold and the cleared sale must both survive a restart.
		TestHost.Restart();
		Assert.Null(SaleControl.current);
		Assert.Equal(gold, Profile.Gold);
	}

	[Theory]
	[InlineData(3, 1)]
	[InlineData(14, -1)]
	public void GetIndexOfPackageFindsTheSaleSlot(int package, int slot)
	{
		// Package 3 maps to slot 1; a package outside the sale list, such as 14, gives -1.
		Assert.Equal(slot, MenuPackageSales.GetIndexOfPackage(package));
	}

	// The light follows the icon's smaller side: 90 / 60 * 0.5 = 0.75; |-60| / 60 * 0.5 = 0.5.
	[Theory]
	[InlineData(120f, 90f, 0.75f)]
	[InlineData(-60f, 200f, 0.5f)]
	public void LightSizeFollowsTheIconsSmallerSide(float x, float y, float size)
	{
		UISprite icon = new GameObject("icon").AddComponent<UISprite>();
		// Only the scale is set, and the size is read from it.
		icon.transform.localScale = new Vector3(x, y, 1);
		Assert.Equal(new Vector3(size, size, size), MenuGemSales.GetLightSize(icon));
	}
}
