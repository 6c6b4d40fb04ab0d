/*
 * Shows how many of one item the player owns and which equipment slot holds it, and saves a bought
 * item's count. Show and both End callbacks redraw through ResetInfo, so the labels follow the
 * saved data after each change.
 */
using UnityEngine;

/// <summary>
/// The arsenal's item page, showing itemName's count and slot.
/// </summary>
public class MenuArsenalItem : MenuAbs
{
	public const int MTag = 101;
	public override int TAG { get { return MTag; } }

	public string itemName = "grenade";
	public UILabel countLabel;
	public UILabel equipLabel;

	public override void Show()
	{
		base.Show();
		gameObject.SetActive(true);
		ResetInfo();
		if (showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}

	/// <summary>
	/// Buys one itemName for gold; MessageBox routes the confirmed purchase back to BuyItemEnd.
	/// </summary>
	public void BuyClick()
	{
		AudioManager.INSTANCE.Play("UI/button2");
		ProfileItemData item = ProfileItemConfigs.GetItemData(itemName);
		// The purchase box opens even with exactly item.cost gold, since the test is >=.
		if (Profile.Gold >= item.cost)
		{
			// This is set before the box opens, so the box knows which page started the purchase.
			MessageBox.BuyItemFromTag = TAG;
			MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_ITEM, MessageBox.TYPE_GOLD, item.cost, item.index);
		}
		else
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, MessageBox.TYPE_GOLD, item.cost, 0);
		}
	}

	public void BuyItemEnd()
	{
		// The count is raised on the shared item data first, because UpdateItem saves whatever
		// count that data holds at the time.
		ProfileItemConfigs.GetItemData(itemName).count++;
		Profile.UpdateItem(itemName);
		ResetInfo();
	}

	public void EquipItemEnd()
	{
		ResetInfo();
	}

	public void ResetInfo()
	{
		countLabel.text = ProfileItemConfigs.GetItemData(itemName).count.ToString();
		// Slot 1 is checked first, so it wins if both slots name the item. An unequipped item
		// shows an empty label.
		equipLabel.text = itemName.Equals(Profile.Item1Name) ? "1" : itemName.Equals(Profile.Item2Name) ? "2" : string.Empty;
	}
}
