using UnityEngine;

/// <summary>
/// Shows which slot a weapon is equipped in: "1", "2" or nothing.
/// </summary>
public class WeaponInfos : MonoBehaviour
{
	public UILabel equipLabel;

	public void ResetEquip(string name)
	{
		equipLabel.text = name.Equals(Profile.Gun1Name) ? "1" : name.Equals(Profile.Gun2Name) ? "2" : string.Empty;
	}

	public void SetEquip(string name)
	{
		ResetEquip(name);
	}
}
