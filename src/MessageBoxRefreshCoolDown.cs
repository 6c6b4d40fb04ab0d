/// <summary>
/// Asks to pay gems for refreshing the activity.
/// </summary>
public class MessageBoxRefreshCoolDown : MessageBoxConfirm
{
	public void Set(string text)
	{
		contentLabel.text = text;
	}
}
