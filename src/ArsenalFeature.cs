using UnityEngine;

/// <summary>
/// The arsenal's featured weapon offer.
/// </summary>
public class ArsenalFeature : MonoBehaviour
{
	public string weaponName = "M60";

	public ProfileGunData weaponData
	{
		get { return ProfileGunData.GetGunData(weaponName); }
	}

	public void BuyFeatureWeaponEnd()
	{
		weaponData.isOwned = true;
		weaponData.Save();
	}
}
