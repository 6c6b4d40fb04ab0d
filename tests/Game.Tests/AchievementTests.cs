/*
 * Tests the achievement menu through the scene host. Each test seeds the profile counters and
 * reward states, opens the menu, clicks items or the claim button through Host.Call, and then
 * reads the menu's labels, fill sprite and check markers. The first test also checks that a claim
 * persists across TestHost.Restart.
 */
using System;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	/// <summary>
	/// Shows the menu and runs 15 frames before reading the component, so its start-up code and any
	/// coroutines have run before the assertions.
	/// </summary>
	static MenuAchivement Open()
	{
		Host.Call("Menu/MenuAchivement", "Show");
		TestHost.Frames(15);
		return Host.Find("Menu/MenuAchivement").GetComponent<MenuAchivement>();
	}

	/// <summary>
	/// Gives the index of the item whose checked marker is active; Array.FindIndex returns -1 when
	/// none is.
	/// </summary>
	static int Checked(MenuAchivement menu)
	{
		return Array.FindIndex(menu.items, i => i.checkedObj.activeSelf);
	}

	[Fact]
	public void OpeningWithNothingReachedSelectsTheFirstItemWithoutAClaimButton()
	{
		TestHost.Start(false);
		Profile.achivCounters[0] = 25;
		MenuAchivement menu = Open();
		Assert.Equal(0, Checked(menu));
		Assert.Equal("25.0%", menu.progLabel.text);
		Assert.Equal(0.25f, menu.fillSprite.fillAmount);
		Assert.Equal("杀死 100 僵尸", menu.descLabel.text);
		Assert.False(menu.rewardButtonObj.activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void TheFirstReachedItemIsSelected_ItsClaimGrantsTheRewards_AndSurvivesARestart()
	{
		TestHost.Start(false);
		// Only items 1 and 3 are reached, so item 1 is the first reached item and must be selected
		// on opening.
		Profile.achivCounters[1] = 50;
		Profile.achivCounters[3] = 10;
		MenuAchivement menu = Open();
		Assert.Equal(1, Checked(menu));
		Assert.True(menu.rewardButtonObj.activeSelf);
		Assert.Equal("c3000", menu.rewardItem1.label.text);
		Assert.Equal("v10", menu.rewardItem2.label.text);
		Assert.False(menu.rewardItem3.gameObject.activeSelf);

		// The totals 5000 cash and 30 silver are the balances after item 1's rewards shown as
		// c3000 and v10 are added; the third reward slot stays hidden.
		Host.Call("Menu/MenuAchivement", "RewardClick");
		Assert.Equal(5000, Profile.Cash);
		Assert.Equal(30, Profile.Silver);
		Assert.Equal("已领取", menu.progLabel.text);
		Assert.Equal(1f, menu.fillSprite.fillAmount);
		Assert.False(menu.rewardButtonObj.activeSelf);
		Assert.True(menu.canReward);

		// After the restart, the claim on item 1 must come back from the saved profile: selection
		// moves on to item 3, and clicking item 1 shows it claimed with cash still 5000, so
		// nothing is granted twice.
		TestHost.Restart();
		menu = Open();
		Assert.Equal(3, Checked(menu));
		Host.Call("Menu/MenuAchivement/item1", "Click");
		Assert.Equal("已领取", menu.progLabel.text);
		Assert.Equal(5000, Profile.Cash);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData(5, "完成 10 狙击任务")]
	[InlineData(8, "使用手枪或霰弹枪完成20次爆头")]
	[InlineData(10, "完成本行所有的成就")]
	[InlineData(12, "取得 500 个爆头")]
	public void ClickingAnItemSelectsItAndDescribesItsType(int item, string description)
	{
		TestHost.Start(false);
		MenuAchivement menu = Open();
		Host.Call("Menu/MenuAchivement/item" + item, "Click");
		Assert.Equal(item, Checked(menu));
		Assert.Equal(description, menu.descLabel.text);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void AReachedItemIsClaimedAtStateOneOrMore(int state)
	{
		TestHost.Start(false);
		Profile.achivCounters[2] = 20;
		// Any reward state of 1 or more marks the reached item as claimed, so the bar is full and
		// the claim button is hidden.
		Profile.achivRewardState[0, 2] = state;
		MenuAchivement menu = Open();
		Host.Call("Menu/MenuAchivement/item2", "Click");
		Assert.Equal("已领取", menu.progLabel.text);
		Assert.Equal(1f, menu.fillSprite.fillAmount);
		Assert.False(menu.rewardButtonObj.activeSelf);
	}

	[Theory]
	[InlineData(3, "30.0%", false)]
	[InlineData(10, "100.0%", true)]
	public void TheRowItemCountsTheReachedItemsOfItsRow(int reached, string progress, bool button)
	{
		TestHost.Start(false);
		// Item 10 is the row item: reaching the first 3 types shows 30.0%, so the row counts 10
		// items, and its claim button appears only at 100.0%.
		for (int type = 0; type < reached; type++)
		{
			Profile.achivCounters[type] = 1000;
		}
		MenuAchivement menu = Open();
		Host.Call("Menu/MenuAchivement/item10", "Click");
		Assert.Equal(progress, menu.progLabel.text);
		Assert.Equal(button, menu.rewardButtonObj.activeSelf);
	}
}
