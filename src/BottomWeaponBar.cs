using UnityEngine;

/// <summary>
/// The bottom list of weapons; equipped ones carry their slot mark.
/// </summary>
public class BottomWeaponBar : MonoBehaviour
{
	public string[] weapons = new string[0];
	public int selected;
	public UILabel label;

	public void SetWeapons(string[] names, int selectedIndex)
	{
		weapons = names;
		selected = selectedIndex;
		ResetEquip();
	}

	public void ResetEquip()
	{
		string text = string.Empty;
		foreach (string name in weapons)
		{
			text += name + (name.Equals(Profile.Gun1Name) ? "[1]" : name.Equals(Profile.Gun2Name) ? "[2]" : string.Empty) + " ";
		}
		label.text = text.Trim();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}
}
