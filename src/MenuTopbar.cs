/*
 * Copies the Profile's money, energy and experience into the top bar. Start fills all three parts
 * once, and callers refresh each part after changing it.
 */
using UnityEngine;

/// <summary>
/// The money, energy and level bar at the top of the menus.
/// </summary>
public class MenuTopbar : MonoBehaviour
{
	public UILabel cashLabel;
	public UILabel goldLabel;
	public UILabel silverLabel;
	public UILabel energyLabel;
	public UILabel levelLabel;
	public UISprite expSprite;

	void Start()
	{
		RefreshMoney();
		ResetEnergy();
		ResetExp();
	}

	public void RefreshMoney()
	{
		cashLabel.text = Profile.Cash.ToString();
		goldLabel.text = Profile.Gold.ToString();
		silverLabel.text = Profile.Silver.ToString();
	}

	public void ResetEnergy()
	{
		// With Energy 3 and EnergyMax 10, this reads "3/10".
		energyLabel.text = Profile.Energy + "/" + Profile.EnergyMax;
	}

	public void ResetExp()
	{
		levelLabel.text = CommonTools.GetLevel(Profile.Exp).ToString();
		expSprite.fillAmount = CommonTools.GetLevelPercent(Profile.Exp);
	}
}
