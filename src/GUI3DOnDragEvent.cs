using UnityEngine;

/// <summary>
/// Sent while a draggable object is dragged; Movement is the screen distance moved since the last
/// event.
/// </summary>
public class GUI3DOnDragEvent
{
	public GUI3DInteractiveObject Target { get; set; }
	public Vector3 Movement { get; set; }
}
