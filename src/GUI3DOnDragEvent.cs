/// <summary>
/// Sent while a draggable object is dragged.
/// </summary>
public class GUI3DOnDragEvent
{
}
