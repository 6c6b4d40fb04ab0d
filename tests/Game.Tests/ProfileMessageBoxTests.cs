/*
 * Runs each kind of message box dialog against a running menu and checks what it changes: money,
 * items, equipped guns, energy, the shop page that opens, coin effects and saved prefs. Each
 * dialog is opened by tag through MessageBox.Show or ShowWithMsg and given 40 frames for its
 * opening tween. It is then clicked through its sub-box, such as mConfirm or mEatFood. Many tests
 * restart the host afterwards to show the change was saved, and most end by checking that no frame
 * threw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileMessageBoxTests
{
	/// <summary>
	/// Shorthands for the message box and menu singletons, read afresh on each use so that a
	/// restart's new instances are picked up.
	/// </summary>
	static MessageBox Box { get { return MessageBox.INSTANCE; } }
	static Menu M { get { return Menu.INSTANCE; } }

	// Each test starts on a fresh install (2000 cash, 30 gold, 20 silver, 10/10 energy, M10 in slot 1).

	// Shows the box and runs its opening tween to ShowEnd; clicks are ignored before.
	static void Open(int tag, int type = 0, int count = 0, string msg = null)
	{
		if (msg == null)
		{
			Box.Show(tag, type, count, 0);
		}
		else
		{
			Box.ShowWithMsg(tag, type, count, 0, msg);
		}
		TestHost.Frames(40);
	}

	static int Coins()
	{
		// Counts the active coin tweens under the gold effect, since passing false leaves inactive
		// ones out.
		return M.goldEffect.GetComponentsInChildren<CTweenTransform>(false).Length;
	}

	static bool Active(Component c)
	{
		// activeInHierarchy is true only when the object and all its parents are active.
		return c.gameObject.activeInHierarchy;
	}

	[Theory]
	[InlineData(0, "cashPage", "缺少 金币", "是否购买?")]
	[InlineData(1, "goldPage", "缺少 宝石", "是否购买?")]
	[InlineData(2, "packagePage", "缺少 银币", "从宝箱获取")]
	public void NotEnoughMoneyOkOpensTheShopOnItsTab(int type, string page, string title, string content)
	{
		TestHost.StartQuiet();
		Box.Show(0, type, 50, 0);
		// The shop stays closed because the click came before the box finished opening.
		Box.mConfirm.OKClick(); // a tap during the opening tween is ignored
		Assert.False(Active(M.mShop));
		TestHost.Frames(40);
		Assert.Equal(title + "|" + content, Box.mConfirm.titleLabel.text + "|" + Box.mConfirm.contentLabel.text);
		Box.mConfirm.OKClick();
		TestHost.Frames(40);
		Assert.True(Active(M.mShop));
		// Exactly one child of the shop is active, and its name is the tab's.
		Assert.Equal(page, M.mShop.transform.Cast<Transform>().Single(t => t.gameObject.activeSelf).name);
		Assert.False(Box.rootObj.activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Cash 1500 gives 15 coins, gold 9 gives 3 jewels, silver 8 gives 4; the feature weapon rounds 4/3 up to 2.
	[Theory]
	[InlineData(1, 0, 1500, "AK47", 500, 30, 20, 15)]
	[InlineData(1, 1, 9, "AK47", 2000, 21, 20, 3)]
	[InlineData(1, 2, 8, "AK47", 2000, 30, 12, 4)]
	[InlineData(51, 1, 6, "M4", 2000, 24, 20, 2)]
	[InlineData(20, 1, 4, "M60", 2000, 26, 20, 2)]
	public void BuyWeaponTakesMoneyFliesCoinsAndOwnsIt(int tag, int type, int price, string gun, int cash, int gold, int silver, int coins)
	{
		TestHost.StartQuiet();
		M.mArsenalWeapon.weaponName = "AK47";
		// The gun is not owned on a fresh install.
		Assert.False(ProfileGunData.GetGunData(gun).isOwned);
		Open(tag, type, price);
		// Tags 51 and 20 buy M4 and M60 even though weaponName is AK47, while tag 1 buys the
		// arsenal's AK47.
		Box.mConfirm.OKClick();
		Box.mConfirm.OKClick(); // a double tap pays once
		// Each case takes its price from one of cash, gold or silver, and the top bar shows the
		// new amounts.
		Assert.Equal(new[] { cash, gold, silver }, new[] { Profile.Cash, Profile.Gold, Profile.Silver });
		Assert.Equal(cash + " " + gold + " " + silver, M.mTopbar.cashLabel.text + " " + M.mTopbar.goldLabel.text + " " + M.mTopbar.silverLabel.text);
		Assert.True(ProfileGunData.GetGunData(gun).isOwned);
		TestHost.Frames(1);
		// The coins fly on the next frame and are gone 40 frames later.
		Assert.Equal(coins, Coins());
		TestHost.Frames(40);
		Assert.Equal(0, Coins());
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void BuyItemFromTheArsenalTakesGoldAndAddsOne()
	{
		TestHost.StartQuiet();
		MessageBox.BuyItemFromTag = 101;
		foreach (string item in new[] { "grenade", "grenade", "inject" })
		{
			// Each round names the item on the arsenal page, then opens tag 4 for gold with a
			// price of 5.
			M.mArsenalItem.itemName = item;
			Open(4, 1, 5);
			Box.mConfirm.OKClick();
			TestHost.Frames(40);
		}
		// Three buys at 5 gold take 15 from 30. The count label shows inject's single unit because
		// inject was bought last.
		Assert.Equal(15, Profile.Gold);
		Assert.Equal(2, ProfileItemConfigs.GetItemData("grenade").count);
		Assert.Equal("1", M.mArsenalItem.countLabel.text);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// M10 starts in slot 1 (with AK47 in slot 2 when M10 is equipped); a gun already in the other slot swaps with the chosen one's.
	[Theory]
	[InlineData(3, "AK47", 1, "AK47", "", "1")]
	[InlineData(3, "AK47", 2, "M10", "AK47", "2")]
	[InlineData(2, "M10", 2, "AK47", "M10", "2")]
	[InlineData(2, "M10", 1, "M10", "AK47", "1")]
	public void EquipWeaponIntoASlot(int tag, string gun, int slot, string gun1, string gun2, string mark)
	{
		TestHost.StartQuiet();
		Profile.Gun2Name = gun == "M10" ? "AK47" : string.Empty;
		M.mArsenalWeapon.weaponName = gun;
		M.mUpgrade.weaponName = gun;
		Open(tag);
		// Before a choice, slot 1 shows a gun picture and slot 2 shows its add sprite.
		Assert.True(Active(Box.mEquipGun.gun1Texture) && Box.mEquipGun.addSpriteObj2.activeSelf); // M10 is shipped, AK47 is not
		if (slot == 1) Box.mEquipGun.Gun1Click(); else Box.mEquipGun.Gun2Click();
		// Equipping leaves no M10 object behind at the scene root.
		Assert.DoesNotContain(PlayerLoop.Roots(), r => r.name == "M10");
		Assert.Equal(gun1 + "|" + gun2, Profile.Gun1Name + "|" + Profile.Gun2Name);
		WeaponInfos infos = tag == 2 ? M.mUpgrade.weaponInfos : M.mArsenalWeapon.weaponInfos;
		// The weapon page for the tag shows the chosen slot number.
		Assert.Equal(mark, infos.equipLabel.text);
		TestHost.Restart();
		Assert.Equal(gun1 + "|" + gun2, Profile.Gun1Name + "|" + Profile.Gun2Name);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Small pack +1 energy (the box stays open below max), big pack to max; with none left or energy full nothing is eaten.
	[Theory]
	[InlineData(false, 2, 5, 6, 1, true)]
	[InlineData(false, 2, 9, 10, 1, false)]
	[InlineData(true, 2, 5, 10, 1, false)]
	[InlineData(true, 0, 5, 5, 0, false)]
	[InlineData(false, 2, 10, 10, 2, false)]
	public void EatFood(bool big, int packs, int energy, int energyAfter, int packsAfter, bool open)
	{
		TestHost.StartQuiet();
		string pack = big ? "energypackB" : "energypackS";
		ProfileItemConfigs.GetItemData(pack).count = packs;
		// The pack count and energy are saved and the top bar is refreshed before the box opens,
		// so the box reads them.
		Profile.UpdateItem(pack);
		Profile.Energy = energy;
		Profile.UpdateEnergy();
		M.mTopbar.ResetEnergy();
		Open(30);
		if (big) Box.mEatFood.Item2Click(); else Box.mEatFood.Item1Click();
		TestHost.Frames(40);
		// A small pack at 5 energy leaves the box open at 6. Filling energy, having no packs or
		// starting full closes it.
		Assert.Equal(open, Box.rootObj.activeSelf);
		Assert.Equal(energyAfter + "/10", M.mTopbar.energyLabel.text);
		TestHost.Restart();
		Assert.Equal(energyAfter, Profile.Energy);
		Assert.Equal(packsAfter, ProfileItemConfigs.GetItemData(pack).count);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void EatFoodWithNoneLeftRunsTheHookOnce()
	{
		TestHost.StartQuiet();
		int calls = 0;
		MessageBoxEatFood.EatNoFoodAct = delegate { calls++; };
		Open(30);
		// Neither slot has packs on a fresh install, and the first click runs the hook.
		Box.mEatFood.Item1Click();
		TestHost.Frames(40);
		Open(30);
		Box.mEatFood.Item2Click();
		// After both empty clicks, the hook has run once.
		Assert.Equal(1, calls);
		// The big pack's count shows 0 in red colour markup.
		Assert.Equal("[ff0000]0", Box.mEatFood.item2Label.text);
	}

	[Fact]
	public void EatFoodOnTheItemPageRefreshesItsCount()
	{
		TestHost.StartQuiet();
		ProfileItemConfigs.GetItemData("energypackS").count = 2;
		Profile.Energy = 9;
		M.mArsenalItem.itemName = "energypackS";
		M.mArsenalItem.Show();
		Assert.Equal("2", M.mArsenalItem.countLabel.text);
		Open(30);
		Box.mEatFood.Item1Click();
		// The item page's count drops on the click itself, without waiting for frames.
		Assert.Equal("1", M.mArsenalItem.countLabel.text);
	}

	[Fact]
	public void LevelUpGivesThreeGoldAndFullEnergyOnShow()
	{
		TestHost.StartQuiet();
		Profile.Energy = 2;
		Box.Show(40, 0, 0, 0);
		// Showing the level-up box grants 3 gold and refills energy before any click.
		Assert.Equal("33 10/10", M.mTopbar.goldLabel.text + " " + M.mTopbar.energyLabel.text);
		TestHost.Frames(40);
		Box.mLevelUp.OKClick();
		TestHost.Restart();
		Assert.Equal(33, Profile.Gold);
		Assert.Equal(10, Profile.Energy);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Money through the Profile, items by count; an unreadable amount or an unknown name is skipped.
	[Theory]
	[InlineData("gold,20;cash,1000", 3000, 50, 20, 0)]
	[InlineData("silver,5;grenade,2", 2000, 30, 25, 2)]
	[InlineData("cash,x;nothing,3;grenade,1", 2000, 30, 20, 1)]
	public void RewardGrantsEachKind(string reward, int cash, int gold, int silver, int grenades)
	{
		TestHost.StartQuiet();
		// Tag 100 with the reward string opens the reward box.
		Open(100, msg: reward);
		Assert.True(Active(Box.mReward));
		// The gold is granted when the box shows, before OK.
		Assert.Equal(gold.ToString(), M.mTopbar.goldLabel.text);
		Box.mReward.OKClick();
		TestHost.Restart();
		Assert.Equal(new[] { cash, gold, silver, grenades }, new[] { Profile.Cash, Profile.Gold, Profile.Silver, ProfileItemConfigs.GetItemData("grenade").count });
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void RateLowOkSendsMail(bool ok, int mails)
	{
		TestHost.StartQuiet();
		Open(140);
		if (ok) Box.mRateLow.OKClick(); else Box.mRateLow.CancelClick();
		// OK makes one native sendMailToGM call, and Cancel makes none.
		Assert.Equal(mails, AndroidJavaObject.calls.Count(c => c.method == "sendMailToGM"));
	}

	// Gold spent is recorded for the spending events; a free refresh still shows one jewel.
	[Theory]
	[InlineData(5, 25, 5)]
	[InlineData(0, 30, 1)]
	public void RefreshActivityTakesGold(int cost, int gold, int jewels)
	{
		TestHost.StartQuiet();
		Open(150, 1, cost);
		// The content names the price in white colour markup.
		Assert.Equal("花费 [ffffff]" + cost + "[-]宝石刷新活动", Box.mCoolDown.contentLabel.text);
		Box.mCoolDown.OKClick();
		Assert.Equal(gold, Profile.Gold);
		// The gold spent, 5 or 0, is logged and summed over the whole range from 0 to
		// long.MaxValue.
		Assert.Equal(cost, MoneyRecords.INSTANCE.GetGemAmount("0", long.MaxValue.ToString()));
		TestHost.Frames(1);
		// Even a free refresh flies one jewel, and spending 5 gold flies 5.
		Assert.Equal(jewels, Coins());
	}

	[Fact]
	public void StartGameOffersEnergySalesWithoutEnergyElseSpendsOne()
	{
		TestHost.StartQuiet();
		Profile.Energy = 0;
		// With no energy, StartGame opens the no-energy box, and its OK opens energy sales.
		M.mMission.StartGame();
		TestHost.Frames(40);
		Assert.True(Active(Box.mNoEnergy));
		Box.mNoEnergy.OKClick();
		TestHost.Frames(40);
		Assert.True(Active(M.mEnergySales));
		Assert.Equal(EnergySales.MTag, M.currentMenuTag);
		Profile.Energy = 2;
		M.mMission.StartGame();
		// With energy, one point is spent and saved at once, and 40 frames later the game loader
		// scene has loaded.
		Assert.Equal(1, Profile.GetInt("energy", -1));
		TestHost.Frames(40);
		Assert.Equal("_gameLoader", Application.loadedLevelName);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData("grenade", 1, "grenade|inject", "1")]
	[InlineData("grenade", 2, "|grenade", "2")]
	public void EquipItemIntoASlot(string item, int slot, string slots, string mark)
	{
		TestHost.StartQuiet();
		ProfileItemConfigs.GetItemData("inject").count = 1;
		Profile.Item1Name = "bloodbox"; // none left: the box empties this slot
		Profile.Item2Name = "inject";
		M.mArsenalItem.itemName = item;
		Open(5);
		// With no bloodbox left, slot 1 shows its add sprite, while slot 2 shows the inject icon.
		Assert.True(Box.mEquipItem.addSpriteObj1.activeSelf);
		Assert.Equal("gamemenu_inject", Box.mEquipItem.item2Sprite.spriteName);
		if (slot == 1) Box.mEquipItem.Item1Click(); else Box.mEquipItem.Item2Click();
		Assert.Equal(mark, M.mArsenalItem.equipLabel.text);
		TestHost.Restart();
		// Choosing slot 2 puts the grenade in place of inject and leaves slot 1 empty.
		Assert.Equal(slots, Profile.Item1Name + "|" + Profile.Item2Name);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void HalloweenOfferOpensTheArsenalOnGhost()
	{
		TestHost.Start();
		// 40 frames after launch, the Halloween offer is up.
		TestHost.Frames(40);
		Assert.True(Active(Box.mHalloween));
		Box.mHalloween.OKClick();
		TestHost.Frames(40);
		Assert.True(Active(M.mArsenalWeapon));
		Assert.False(Active(M.mMission));
		Assert.Equal("Ghost", M.mArsenalWeapon.weaponName);
		// The bottom bar's arsenal label lists the weapons in this order.
		Assert.Equal("AK47 M4 Ghost G36 AUG", M.mBottomBar.bArsenalWeapon.label.text);
		Assert.Equal(MenuArsenalWeapon.MTag, M.currentMenuTag);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Launch runs 81 frames; the offer was shown on the first.
	[Theory]
	[InlineData(false, 290, false)]
	[InlineData(false, 301, true)]
	[InlineData(true, 301, false)]
	public void HalloweenOfferEvery300sUntilGhostIsOwned(bool ghost, int seconds, bool shown)
	{
		TestHost.StartQuiet();
		ProfileGunData.GetGunData("Ghost").isOwned = ghost;
		// seconds * 30 frames is that many seconds at 30 frames a second, minus the launch's 81.
		// 290 s falls short of the 300 s repeat, and 301 s passes it.
		TestHost.Frames(seconds * 30 - 81);
		Assert.Equal(shown, Active(Box.mHalloween));
	}

	// Bought below max energy, the eat-food box opens; with too little gold the shop opens on gold.
	[Theory]
	[InlineData(true, 30, 5, 10, 1, true)]
	[InlineData(false, 30, 10, 27, 1, false)]
	[InlineData(true, 19, 5, 19, 0, false)]
	[InlineData(false, 2, 5, 2, 0, false)]
	public void EnergySalesBuysAPack(bool big, int gold, int energy, int goldAfter, int packs, bool eat)
	{
		TestHost.StartQuiet(false);
		Profile.Gold = gold;
		Profile.Energy = energy;
		M.mEnergySales.Show();
		TestHost.Frames(40);
		// The big pack costs 20 and the small one 3, so 30 gold becomes 10 or 27.
		if (big) M.mEnergySales.BuyBig(); else M.mEnergySales.BuySmall();
		TestHost.Frames(40);
		// OK confirms the purchase, and with too little gold it opens the shop instead.
		Box.mConfirm.OKClick();
		TestHost.Frames(40);
		Assert.Equal(goldAfter, Profile.Gold);
		Assert.Equal(packs, ProfileItemConfigs.GetItemData(big ? "energypackB" : "energypackS").count);
		Assert.Equal(eat, Active(Box.mEatFood));
		// Gold that has not changed means the purchase failed, and the shop shows its gold page.
		Assert.Equal(goldAfter == gold, Active(M.mShop) && M.mShop.goldPage.activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// 25 gold is kept as 25 * 7 + 137 = 312, 3 grenades as 158, names shifted.
	[Fact]
	public void SavedValuesAreCheckedAndSurviveARestart()
	{
		TestHost.StartQuiet();
		Profile.UpdateGold(-5);
		ProfileItemConfigs.GetItemData("grenade").count = 3;
		Profile.UpdateItem("grenade");
		Profile.Gun2Name = "G36";
		Profile.UpdateEqiupment();
		Assert.Equal(312, PlayerPrefs.GetInt("gold"));
		Assert.Equal(158, PlayerPrefs.GetInt("item_grenade"));
		Assert.NotEqual("G36", PlayerPrefs.GetString("gun2"));
		TestHost.Restart();
		TestHost.Frames(1);
		// After a restart the saved values read back as 25 gold, 3 grenades and M10|G36.
		Assert.Equal("25", M.mTopbar.goldLabel.text);
		Assert.Equal(3, ProfileItemConfigs.GetItemData("grenade").count);
		Assert.Equal("M10|G36", Profile.Gun1Name + "|" + Profile.Gun2Name);
	}
}
