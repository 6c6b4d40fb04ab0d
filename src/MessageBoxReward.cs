/// <summary>
/// Shows a reward string ("name,qty;name,qty") and grants it: money through the Profile's Update
/// methods, anything else as items.
/// </summary>
public class MessageBoxReward : MessageBoxConfirm
{
	public void SetReward(string reward)
	{
		gameObject.SetActive(true);
		contentLabel.text = CommonTools.ConvertRewardString(reward);
		foreach (string r in reward.Split(';'))
		{
			string[] rs = r.Split(',');
			int n = 0;
			if (rs.Length < 2 || !int.TryParse(rs[1], out n))
			{
				continue;
			}
			switch (rs[0])
			{
			case "cash":
				Profile.UpdateCash(n);
				break;
			case "gold":
				Profile.UpdateGold(n);
				break;
			case "silver":
				Profile.UpdateSilver(n);
				break;
			default:
				ProfileItemData item = ProfileItemConfigs.GetItemData(rs[0]);
				if (item != null)
				{
					item.count += n;
					Profile.UpdateItem(rs[0]);
				}
				break;
			}
		}
		Menu.INSTANCE.mTopbar.RefreshMoney();
	}
}
