/*
 * Shows one weapon's page. Show(name) stores the name, labels it and resets WeaponInfos' equip
 * state before the shared Show runs. BuyWeaponEnd marks that stored weapon as owned, saves it and
 * redraws the equip state.
 */
using UnityEngine;

/// <summary>
/// The arsenal page of one weapon type, showing weaponName.
/// </summary>
public class MenuArsenalWeapon : MenuAbs
{
	public const int MTag = 102;
	public override int TAG { get { return MTag; } }

	public string weaponName = string.Empty;
	public string[] weaponArray = new string[0];
	public WeaponInfos weaponInfos;
	public UILabel nameLabel;

	public void SetWeaponArray(string[] names)
	{
		weaponArray = names;
	}

	public void Show(string name)
	{
		weaponName = name;
		nameLabel.text = name;
		weaponInfos.ResetEquip(name);
		Show();
	}

	public override void Show()
	{
		base.Show();
		gameObject.SetActive(true);
		if (showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}

	public void BuyWeaponEnd()
	{
		ProfileGunData gun = ProfileGunData.GetGunData(weaponName);
		gun.isOwned = true;
		gun.Save();
		weaponInfos.ResetEquip(weaponName);
	}
}
