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

	public void BuyItemEnd()
	{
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
		equipLabel.text = itemName.Equals(Profile.Item1Name) ? "1" : itemName.Equals(Profile.Item2Name) ? "2" : string.Empty;
	}
}
