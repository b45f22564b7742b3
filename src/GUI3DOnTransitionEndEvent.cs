/// <summary>
/// Sent when a transition has ended its intro or outro.
/// </summary>
public class GUI3DOnTransitionEndEvent
{
	public GUI3DTransition Target { get; set; }
}
