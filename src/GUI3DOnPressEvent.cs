using UnityEngine;

/// <summary>
/// Sent when an interactive object is pressed: the object, its name and the screen position of the
/// press.
/// </summary>
public class GUI3DOnPressEvent
{
	public GUI3DInteractiveObject Target { get; set; }
	public string Name { get; set; }
	public Vector3 Position { get; set; }
}
