/// <summary>
/// Mutable record of public fields only, with strings starting empty, isDefault true and cost 10.
/// </summary>
public class ProfileItemData
{
	public ProfileItemData() { }
	public int index;
	public int listIndex;
	public int count;
	public string name = string.Empty;
	public string desc = string.Empty;
	public string intro = string.Empty;
	public bool isDefault = true;
	public int cost = 10;
}
