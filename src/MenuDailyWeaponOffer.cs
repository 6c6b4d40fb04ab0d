using UnityEngine;

/// <summary>
/// The daily discounted weapon offer.
/// </summary>
public class MenuDailyWeaponOffer : MonoBehaviour
{
	public string weaponName = "M4";

	public void BuyWeaponEnd()
	{
		ProfileGunData gun = ProfileGunData.GetGunData(weaponName);
		gun.isOwned = true;
		gun.Save();
		Hide();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
