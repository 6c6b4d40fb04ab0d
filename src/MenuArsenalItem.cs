using UnityEngine;

/// <summary>
/// The arsenal's item page, showing itemName's count and slot.
/// </summary>
public class MenuArsenalItem : MonoBehaviour
{
	public string itemName = "grenade";
	public UILabel countLabel;
	public UILabel equipLabel;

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
