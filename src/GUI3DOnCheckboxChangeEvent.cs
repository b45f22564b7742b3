/// <summary>
/// Sent when the player toggles a checkbox; Checked is its new state.
/// </summary>
public class GUI3DOnCheckboxChangeEvent
{
	public GUI3DCheckbox Target { get; set; }
	public bool Checked { get; set; }
}
