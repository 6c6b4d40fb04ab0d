/// <summary>
/// Shows the newcomer's reward.
/// </summary>
public class MessageBoxNewComerReward : MessageBoxConfirm
{
	public string reward = "gold,10;cash,1000";

	public void Show()
	{
		contentLabel.text = CommonTools.ConvertRewardString(reward);
	}
}
