/*
 * Checks the open and close tweens of the menu pop-ups, the order in which the back key closes
 * things, buying from the item page, the loading overlay's counter, the scene-change overlay and
 * the reverse modes of the tween classes. The menu tests step frames and read state from
 * Menu.INSTANCE, where currentMenuTag and isTouchable show which screen has focus. The tween tests
 * build a bare GameObject, call begin and then call doUpdate with a chosen progress, so the
 * results follow from the easing maths without any frames.
 */
using UnityEngine;
using Xunit;

public class MenuTweenTests
{
	[Theory]
	[InlineData("mEnergySales", EnergySales.MTag, "CloseClick")]
	[InlineData("DayOnceSales", DayOnceSales.MTag, "CloseClick")]
	[InlineData("MenuAchivement", MenuAchivement.MTag, "BackClick")]
	[InlineData("mMenuNotice", MenuNotice.MTag, "CloseClick")]
	[InlineData("mMenuRecharge", MenuRecharge.MTag, "CloseClick")]
	[InlineData("mMenuConsume", MenuConsume.MTag, "CloseClick")]
	public void PopUpOpensAndClosesThroughItsTweens(string name, int tag, string close)
	{
		TestHost.StartQuiet();
		Host.Call("Menu/" + name, "Show");
		// The menu ignores touches while the open tween runs, and 15 frames bring the tween to its
		// end.
		Assert.False(Menu.isTouchable);
		TestHost.Frames(15);
		Assert.Equal(tag, Menu.INSTANCE.currentMenuTag);
		Assert.True(Menu.isTouchable);
		Host.Call("Menu/" + name, close);
		// Closing hands the tag back to the mission screen at once, yet the object stays active
		// until the close tween's 15 frames are over.
		Assert.Equal(MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.True(Host.Find("Menu/" + name).activeSelf);
		TestHost.Frames(15);
		Assert.False(Host.Find("Menu/" + name).activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void BackKeyClosesTheMessageBoxFirstThenThePopUp()
	{
		TestHost.StartQuiet();
		Host.Call("Menu/mEnergySales", "Show");
		TestHost.Frames(15);
		MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, 1, 50, 0);
		// 35 frames let the message box finish its open tween before the key is read.
		TestHost.Frames(35);
		Input.SetKeyDown(KeyCode.Escape);
		TestHost.Frames(35);
		// The first Escape closes only the box and leaves the pop-up and its tag in place.
		Assert.False(MessageBox.INSTANCE.rootObj.activeSelf);
		Assert.True(Host.Find("Menu/mEnergySales").activeSelf);
		Assert.Equal(EnergySales.MTag, Menu.INSTANCE.currentMenuTag);
		Input.SetKeyDown(KeyCode.Escape);
		TestHost.Frames(15);
		Assert.False(Host.Find("Menu/mEnergySales").activeSelf);
		Assert.Equal(MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void BackKeyOnTheMainScreenClosesTheBoxThenOffersTheExit()
	{
		TestHost.Start();
		TestHost.Frames(35);
		// The launch shows the Halloween offer box on the main screen.
		Assert.True(MessageBox.INSTANCE.mHalloween.gameObject.activeSelf);
		Input.SetKeyDown(KeyCode.Escape);
		TestHost.Frames(35);
		Assert.False(MessageBox.INSTANCE.rootObj.activeSelf);
		// AndroidJavaObject.calls records the native calls, so the exit box shows up as a call to
		// a class whose name ends in ExitBox.
		Assert.DoesNotContain(AndroidJavaObject.calls, c => c.className.EndsWith("ExitBox"));
		Input.SetKeyDown(KeyCode.Escape);
		TestHost.Frames(1);
		Assert.Contains(AndroidJavaObject.calls, c => c.className.EndsWith("ExitBox"));
	}

	[Fact]
	public void ShopOpenedForMissingGemsClosesWithTheBackKey()
	{
		TestHost.StartQuiet();
		// These strings match the arguments of Box.Show(0, 1, 50, 0) plus a fifth one. Type 1 is
		// gems, so OK opens the shop on its gold page.
		Host.Call("MessageBox", "Show", "0", "1", "50", "0", "null");
		TestHost.Frames(35);
		MessageBox.INSTANCE.OKClick();
		TestHost.Frames(35);
		Assert.Equal(MenuShop.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.True(Menu.INSTANCE.mShop.goldPage.activeSelf);
		Input.SetKeyDown(KeyCode.Escape);
		TestHost.Frames(1);
		Assert.False(Menu.INSTANCE.mShop.gameObject.activeSelf);
		Assert.Equal(MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		// Escape from the shop returns to the mission screen and does not go on to offer the exit.
		Assert.DoesNotContain(AndroidJavaObject.calls, c => c.className.EndsWith("ExitBox"));
	}

	[Fact]
	public void ItemPageBuysForGemsOrOffersTheShop()
	{
		TestHost.StartQuiet();
		Host.Call("Menu/mArsenalItem", "Show");
		TestHost.Frames(1);
		Host.Call("Menu/mArsenalItem", "BuyClick");
		TestHost.Frames(35);
		MessageBox.INSTANCE.OKClick();
		// OK on the confirm box spends the item's 5 gold out of the fresh 30 and adds one grenade.
		Assert.Equal(30 - 5, Profile.Gold);
		Assert.Equal("1", Menu.INSTANCE.mArsenalItem.countLabel.text);
		TestHost.Frames(35);
		// With 4 gold, below the price, OK opens the shop on its gold page and the count stays at
		// 1.
		Profile.Gold = 4;
		Host.Call("Menu/mArsenalItem", "BuyClick");
		TestHost.Frames(35);
		MessageBox.INSTANCE.OKClick();
		Assert.True(Menu.INSTANCE.mShop.goldPage.activeSelf);
		Assert.Equal(1, ProfileItemConfigs.GetItemData("grenade").count);
	}

	[Fact]
	public void LoadingOverlayStaysUntilEveryLoaderIsRemoved()
	{
		TestHost.StartQuiet();
		MenuLoadingController loader = Menu.INSTANCE.mLoadController;
		loader.AddLoader();
		loader.AddLoader();
		TestHost.Frames(10);
		loader.RemoveLoader();
		TestHost.Frames(30);
		// Each AddLoader needs its own RemoveLoader, so one removal out of two keeps the overlay
		// up.
		Assert.True(loader.gameObject.activeSelf);
		loader.RemoveLoader();
		TestHost.Frames(10);
		// A loader added 10 frames after the last removal keeps the overlay shown. Once that
		// loader is also removed, the overlay is gone 30 frames later.
		loader.AddLoader();
		TestHost.Frames(30);
		Assert.True(loader.gameObject.activeSelf);
		loader.RemoveLoader();
		TestHost.Frames(30);
		Assert.False(loader.gameObject.activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void OverlayLoadsTheGameSceneOnceFadedIn()
	{
		TestHost.StartQuiet();
		Host.Call("Menu/MenuOverlay", "Show");
		TestHost.Frames(15);
		// After 15 frames the fade-in is still running and the Menu scene remains. By 35 frames
		// the game loader scene has loaded and the menu instance is gone.
		Assert.Equal("Menu", Application.loadedLevelName);
		TestHost.Frames(20);
		Assert.Equal("_gameLoader", Application.loadedLevelName);
		Assert.True(Menu.INSTANCE == null);
		Assert.Empty(PlayerLoop.exceptions);
	}

	static T Tween<T>(ReverseType type) where T : AbsTween
	{
		// The helper sets reverseType before begin and returns the tween without stepping any
		// frames.
		T tween = new GameObject("tween").AddComponent<T>();
		tween.reverseType = type;
		tween.begin();
		return tween;
	}

	// Scale 1 to 3, linear: Mirror folds time (0.25 eases 0.5, so 2); Target_Reverse splits the
	// eased value in halves, out toward 3 (0.25 is halfway) and back from 3 after 0.5 (0.6 is 0.2 of
	// the way back).
	[Theory]
	[InlineData(ReverseType.No_Reverse, 0.6f, 2.2f)]
	[InlineData(ReverseType.No_Reverse, 1f, 3f)]
	[InlineData(ReverseType.Mirror_Reverse, 0.25f, 2f)]
	[InlineData(ReverseType.Mirror_Reverse, 1f, 1f)]
	[InlineData(ReverseType.Target_Reverse, 0.25f, 2f)]
	[InlineData(ReverseType.Target_Reverse, 0.6f, 2.6f)]
	[InlineData(ReverseType.Target_Reverse, 1f, 1f)]
	public void ScaleFollowsItsReverseType(ReverseType type, float percent, float scale)
	{
		CTweenScale tween = Tween<CTweenScale>(type);
		tween.fromV3 = Vector3.one;
		tween.toV3 = new Vector3(3, 3, 3);
		// doUpdate takes the progress from 0 to 1 directly, so No_Reverse at 0.6 gives 1 + 0.6 * 2
		// = 2.2.
		tween.doUpdate(percent);
		Assert.Equal(scale, tween.transform.localScale.x, 4);
	}

	// Past the midpoint a TwoFuction type eases with tweenFunctionReverse: EaseIn (power 2) makes
	// the mirrored 0.5 at 0.75 into 0.25.
	[Fact]
	public void TwoFunctionTypeSwitchesEasingPastTheMidpoint()
	{
		CTweenScale tween = Tween<CTweenScale>(ReverseType.Mirror_Reverse_TwoFuction);
		tween.fromV3 = Vector3.zero;
		tween.toV3 = Vector3.one;
		tween.tweenFunctionReverse = TweenFunction.EaseIn;
		tween.doUpdate(0.25f);
		Assert.Equal(0.5f, tween.transform.localScale.x, 4);
		// This step passes the midpoint before the 0.75 reading is taken.
		tween.doUpdate(0.6f);
		tween.doUpdate(0.75f);
		Assert.Equal(0.25f, tween.transform.localScale.x, 4);
	}

	// From (0,0,0) to (10,0,0) with BezierUp up: the plane normal is (0,0,-1), control points
	// (4,0,-4) and (6,0,-4), so the middle is 0.375*(4+6)+0.125*10 = 5 along and 0.75*-4 = -3 off.
	[Theory]
	[InlineData(ReverseType.No_Reverse, 0f, 0f, 0f)]
	[InlineData(ReverseType.No_Reverse, 0.5f, 5f, -3f)]
	[InlineData(ReverseType.No_Reverse, 1f, 10f, 0f)]
	[InlineData(ReverseType.Target_Reverse, 0.5f, 10f, 0f)]
	[InlineData(ReverseType.Target_Reverse, 1f, 0f, 0f)]
	public void BezierPathKeepsItsEndPoints(ReverseType type, float percent, float x, float z)
	{
		CTweenTransform tween = new GameObject("coin").AddComponent<CTweenTransform>();
		// fromT stays at the origin and toT is moved to (10, 0, 0). Both are fresh root objects.
		tween.fromT = new GameObject("from").transform;
		tween.toT = new GameObject("to").transform;
		tween.toT.position = new Vector3(10, 0, 0);
		tween.bezierLineType = BezierLineType.Plane;
		tween.BezierRadius1 = tween.BezierRadius2 = 4;
		tween.reverseType = type;
		// Target_Reverse reaches toT at 0.5 and is back at fromT at 1, in the same way as the
		// scale case.
		tween.begin();
		tween.doUpdate(percent);
		Assert.Equal(x, tween.transform.localPosition.x, 4);
		Assert.Equal(z, tween.transform.localPosition.z, 4);
	}
}
