/// <summary>
/// Tells that a gun's upgrade has finished.
/// </summary>
public class MessageBoxUpgradeEnd : MessageBoxConfirm
{
	public void Set(string gun, int level)
	{
		contentLabel.text = gun + " Lv." + level;
	}
}
