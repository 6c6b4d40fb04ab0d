/*
 * Reads a gun's owned flag, level and skin from Profile once per name and caches them in a static
 * dictionary, so each later GetGunData for that name returns the same object. Save writes the
 * three values back under the same keys.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One gun's saved state: owned, upgrade level and skin. Read from PlayerPrefs on first use.
/// </summary>
public class ProfileGunData
{
	public string WEAPON_ID;
	public bool isOwned;
	public int level;
	public int skin;

	static Dictionary<string, ProfileGunData> guns = new Dictionary<string, ProfileGunData>();

	public static ProfileGunData GetGunData(string name)
	{
		ProfileGunData data;
		if (!guns.TryGetValue(name, out data))
		{
			data = new ProfileGunData();
			data.WEAPON_ID = name;
			// When nothing is saved yet, only M10 counts as owned.
			data.isOwned = Profile.GetInt("gun_" + name, name.Equals("M10") ? 1 : 0) == 1;
			data.level = Profile.GetInt("gunLevel_" + name, 0);
			data.skin = Profile.GetInt("gunSkin_" + name, 0);
			guns.Add(name, data);
		}
		return data;
	}

	public void Save()
	{
		Profile.SetInt("gun_" + WEAPON_ID, isOwned ? 1 : 0);
		Profile.SetInt("gunLevel_" + WEAPON_ID, level);
		Profile.SetInt("gunSkin_" + WEAPON_ID, skin);
	}
}
