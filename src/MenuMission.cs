using UnityEngine;

/// <summary>
/// The main screen: starts a mission and holds the left bar of offers.
/// </summary>
public class MenuMission : MenuAbs
{
	public const int MTag = 100;
	public override int TAG { get { return MTag; } }

	public LeftBar leftbar;
	public MenuOverlay overlay;
	public ChinaAct rechargeAct;
	public ChinaAct consumeAct;

	/// <summary>
	/// The event entries show only while their events run. The back key on the main screen closes
	/// an open message box, else offers to leave the game.
	/// </summary>
	void Update()
	{
		rechargeAct.SetActAvailable(rechargeAct.IsRunning());
		consumeAct.SetActAvailable(consumeAct.IsRunning());
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == TAG)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				AndroidExitBox.Show();
			}
		}
	}

	/// <summary>
	/// A mission costs one energy; with none left the player is offered energy instead.
	/// </summary>
	public void StartGame()
	{
		if (Profile.Energy <= 0)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_ENERGY_IS_NOT_ENOUGH, 0, 0, 0);
			return;
		}
		Profile.Energy--;
		Profile.UpdateEnergy();
		Menu.INSTANCE.mTopbar.ResetEnergy();
		overlay.Show();
	}

	public void UpgradeGunEnd(string gun, int level)
	{
		ProfileGunData data = ProfileGunData.GetGunData(gun);
		data.level = level;
		data.Save();
	}

	public override void Hide()
	{
		gameObject.SetActive(false);
	}
}
