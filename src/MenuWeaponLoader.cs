using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a weapon for the menu previews, one cached loader a weapon. Weapons that are not shipped
/// with the game must be downloaded first, so loading them fails here.
/// </summary>
public class MenuWeaponLoader
{
	static Dictionary<string, MenuWeaponLoader> loaders = new Dictionary<string, MenuWeaponLoader>();

	public string weaponName;
	public string failedError;
	public Texture uit;
	public Action<MenuWeaponLoader> loadEndDelegate;
	public Action<MenuWeaponLoader> loadFailedDelegate;
	public Action<MenuWeaponLoader> instantiateEndDelegate;
	GameObject weapon;

	public bool shouldDownload
	{
		get { return !Constants.WeaponAssetIsLocal(weaponName); }
	}

	public static MenuWeaponLoader GetLoader(string name)
	{
		MenuWeaponLoader loader;
		if (!loaders.TryGetValue(name, out loader))
		{
			loader = new MenuWeaponLoader();
			loader.weaponName = name;
			loaders.Add(name, loader);
		}
		return loader;
	}

	public void Load()
	{
		if (shouldDownload)
		{
			failedError = weaponName + " is not downloaded";
			if (loadFailedDelegate != null)
			{
				loadFailedDelegate(this);
			}
		}
		else if (loadEndDelegate != null)
		{
			loadEndDelegate(this);
		}
	}

	/// <summary>
	/// Puts the weapon on the weapon layer and renders it into uit.
	/// </summary>
	public void StartInstantiateTexture()
	{
		weapon = new GameObject(weaponName);
		weapon.layer = Constants.WeaponLayer;
		uit = new RenderTexture(256, 128, 16);
		if (instantiateEndDelegate != null)
		{
			instantiateEndDelegate(this);
		}
	}

	public void DestroyWeapon()
	{
		if (weapon != null)
		{
			UnityEngine.Object.Destroy(weapon);
		}
		weapon = null;
	}

	public void ReleaseAndDestroyWeapon()
	{
		DestroyWeapon();
		loaders.Remove(weaponName);
	}
}
