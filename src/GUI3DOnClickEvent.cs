/// <summary>
/// Sent when an interactive object is clicked: pressed and let go over it, or clicked by the pad.
/// </summary>
public class GUI3DOnClickEvent
{
}
