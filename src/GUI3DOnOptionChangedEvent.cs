/// <summary>
/// Sent when another checkbox of an option group becomes the checked one.
/// </summary>
public class GUI3DOnOptionChangedEvent
{
	public GUI3DCheckbox ActiveCheckbox { get; set; }
}
