/// <summary>
/// Sent when a pressed interactive object is let go (or released by code, when Target may be null).
/// </summary>
public class GUI3DOnReleaseEvent
{
	public GUI3DInteractiveObject Target { get; set; }
	public string Name { get; set; }
}
