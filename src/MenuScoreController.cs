/// <summary>
/// The rating reward is offered until the game has been rated.
/// </summary>
public class MenuScoreController
{
	public static bool isOn
	{
		get { return !Profile.isRated; }
	}
}
