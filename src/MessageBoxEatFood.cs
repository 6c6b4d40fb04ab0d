/*
 * Lets the player spend small or large energy packs. OnEnable writes the owned count of each pack,
 * and each item button uses one pack to raise energy through Profile. When energy reaches the
 * maximum, or was already full, the button calls MessageBox.OKClick to close the dialog. With no
 * pack left it runs EatNoFoodAct once and closes through CancelClick.
 */
using UnityEngine;
public class MessageBoxEatFood : MonoBehaviour
{
    public const string item1Name = "energypackS";
    public const string item2Name = "energypackB";

    public UILabel titleLabel;
    public UILabel contentLabel;
    public UISprite item1Sprite;
    public UISprite item2Sprite;
    public UILabel item1Label;
    public UILabel item2Label;

    /// <summary>
    /// One-shot hook that receives the name of the missing pack; it is cleared right after it runs,
    /// so a caller must set it again for every use.
    /// </summary>
    public static System.Action<string> EatNoFoodAct;
    void OnEnable()
    {
        int count1 = ProfileItemConfigs.GetItemData(item1Name).count;
        int count2 = ProfileItemConfigs.GetItemData(item2Name).count;

        item1Label.text = (count1 <= 0 ? "[ff0000]" : string.Empty) + count1;  // 数量为0，则颜色用红色
        item2Label.text = (count2 <= 0 ? "[ff0000]" : string.Empty) + count2;
    }

	public void Item1Click()
	{
        ProfileItemData itemData = ProfileItemConfigs.GetItemData(item1Name);
        if (itemData.count <= 0)
        {
            AudioManager.INSTANCE.Play("Effect/error");
            if(EatNoFoodAct != null)
            {
                EatNoFoodAct(item1Name);
                EatNoFoodAct = null;
            }
            CancelClick();
            return;
        }
		// A small pack adds one energy, clamped to EnergyMax: at 4 of 5 it gives 5 and the dialog
		// closes, while at 2 of 5 it gives 3 and the panel stays open for more.
		if (Profile.Energy < Profile.EnergyMax)
		{
            itemData.count--;
			Profile.Energy += 1;
			Profile.Energy = Mathf.Min(Profile.Energy, Profile.EnergyMax);
			Profile.UpdateEnergy();
            Profile.UpdateItem(item1Name);
			AudioManager.INSTANCE.Play("Effect/eat");
			if (Profile.Energy >= Profile.EnergyMax)
			{
				MessageBox.INSTANCE.OKClick();
			}

            int count = itemData.count;
            item1Label.text = (count <= 0 ? "[ff0000]" : string.Empty) + count;

            Menu.INSTANCE.mTopbar.ResetEnergy();
		}
		else
		{
			Toast.Show("体力已满，无需使用道具", 2);
			MessageBox.INSTANCE.OKClick();
		}
		AudioManager.INSTANCE.Play("UI/button2");
	}

	public void Item2Click()
	{
        ProfileItemData itemData = ProfileItemConfigs.GetItemData(item2Name);
        if (itemData.count <= 0)
        {
            AudioManager.INSTANCE.Play("Effect/error");
            if (EatNoFoodAct != null)
            {
                EatNoFoodAct(item2Name);
                EatNoFoodAct = null;
            }
            CancelClick();
            return;
        }
		if (Profile.Energy < Profile.EnergyMax)
		{
            itemData.count--;
			// A large pack fills energy to the maximum outright, so the check below is always met
			// and the dialog closes after each large pack.
			Profile.Energy = Profile.EnergyMax;
			Profile.UpdateEnergy();
            Profile.UpdateItem(item2Name);
			AudioManager.INSTANCE.Play("Effect/eat");
			if (Profile.Energy >= Profile.EnergyMax)
			{
				MessageBox.INSTANCE.OKClick();
			}

            int count = itemData.count;
            item2Label.text = (count <= 0 ? "[ff0000]" : string.Empty) + count;

            Menu.INSTANCE.mTopbar.ResetEnergy();
		}
		else
		{
			Toast.Show("体力已满，无需使用道具", 2);
			MessageBox.INSTANCE.OKClick();
		}
		AudioManager.INSTANCE.Play("UI/button2");
	}


	public void CancelClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
