using UnityEngine;

/// <summary>
/// The shop, opened on its cash, gold or package tab.
/// </summary>
public class MenuShop : MenuAbs
{
	public const int MTag = 104;
	public override int TAG { get { return MTag; } }

	/// <summary>
	/// The server's shop discount; no discounts until it arrives.
	/// </summary>
	public static DiscountData discountData = new DiscountData();

	public GameObject cashPage;
	public GameObject goldPage;
	public GameObject packagePage;

	public void ShowCash()
	{
		ShowPage(cashPage);
	}

	public void ShowGold()
	{
		ShowPage(goldPage);
	}

	public void ShowPackage()
	{
		ShowPage(packagePage);
	}

	void ShowPage(GameObject page)
	{
		cashPage.SetActive(page == cashPage);
		goldPage.SetActive(page == goldPage);
		packagePage.SetActive(page == packagePage);
		Show();
	}

	public override void Show()
	{
		base.Show();
		gameObject.SetActive(true);
		if (showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}

	/// <summary>
	/// Closes the shop and gives back the menu underneath.
	/// </summary>
	public override void Hide()
	{
		gameObject.SetActive(false);
		Menu.INSTANCE.ReverseTag();
	}

	public override void BackClick()
	{
		Hide();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == TAG)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				BackClick();
			}
		}
	}
}
