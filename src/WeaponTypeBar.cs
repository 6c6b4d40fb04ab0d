using UnityEngine;

/// <summary>
/// The weapon type tabs of the arsenal.
/// </summary>
public class WeaponTypeBar : MonoBehaviour
{
	public int checkedType;

	public void SetCheck(int type)
	{
		checkedType = type;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}
}
