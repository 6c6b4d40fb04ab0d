/// <summary>
/// Weapon lists of the arsenal's type tabs.
/// </summary>
public class ProfileGunConfigs
{
	public static string[] ARifleArray = new string[] { "AK47", "M4", "Ghost", "G36", "AUG" };
}
