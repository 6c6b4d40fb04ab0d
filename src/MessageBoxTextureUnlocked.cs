/// <summary>
/// Tells that a gun skin was unlocked; MessageBox leaves activating it to SetGun.
/// </summary>
public class MessageBoxTextureUnlocked : MessageBoxConfirm
{
	public void SetGun(string gun, int skin)
	{
		gameObject.SetActive(true);
		contentLabel.text = gun + " #" + skin;
	}
}
