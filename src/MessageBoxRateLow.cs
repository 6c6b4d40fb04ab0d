/// <summary>
/// A MessageBox panel with OK and Cancel buttons; MessageBox decides what OK does by its tag.
/// </summary>
public class MessageBoxRateLow : MessageBoxConfirm
{
}
