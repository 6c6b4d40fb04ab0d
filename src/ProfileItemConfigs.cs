using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item table. Each item's count is read from PlayerPrefs the first time it is asked for and
/// saved by Profile.UpdateItem.
/// </summary>
public class ProfileItemConfigs
{
	static string[] names = new string[] {
		"energypackS", "energypackB", "grenade", "bloodbox", "ammobox", "inject", "bullet",
		"boxcopper", "boxsilver", "boxgold", "socks", "yuebing", "hongbao", "zongzi"
	};
	static int[] costs = new int[] { 3, 20, 5, 5, 5, 8, 10, 10, 30, 80, 1, 1, 1, 1 };

	static Dictionary<string, ProfileItemData> items;

	/// <summary>
	/// Null for a name that is not in the table.
	/// </summary>
	public static ProfileItemData GetItemData(string name)
	{
		if (items == null)
		{
			items = new Dictionary<string, ProfileItemData>();
			for (int i = 0; i < names.Length; i++)
			{
				ProfileItemData item = new ProfileItemData();
				item.index = i;
				item.listIndex = i;
				item.name = names[i];
				item.cost = costs[i];
				item.count = Profile.GetInt("item_" + names[i], 0);
				items.Add(names[i], item);
			}
		}
		ProfileItemData data;
		items.TryGetValue(name, out data);
		return data;
	}
}
