/// <summary>
/// Sent when a transition starts its intro or outro.
/// </summary>
public class GUI3DOnTransitionStartEvent
{
	public GUI3DTransition Target { get; set; }
}
