/*
 * Holds the menus' bottom weapon bars; Show only activates the object.
 */
using UnityEngine;

public class MenuBottomBar : MonoBehaviour
{
	public BottomWeaponBar bUpgradeWeapon;
	public BottomWeaponBar bArsenalWeapon;
	public WeaponTypeBar bWeaponTypeBar;

	public void Show()
	{
		gameObject.SetActive(true);
	}
}
