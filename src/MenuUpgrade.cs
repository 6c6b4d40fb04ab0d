using UnityEngine;

/// <summary>
/// The upgrade page of weaponName.
/// </summary>
public class MenuUpgrade : MonoBehaviour
{
	public string weaponName = "M10";
	public WeaponInfos weaponInfos;

	public void TextureClick(int skin)
	{
		ProfileGunData gun = ProfileGunData.GetGunData(weaponName);
		gun.skin = skin;
		gun.Save();
	}
}
