/// <summary>
/// A place for an item on a chunk, by its distance along the chunk from the chunk's start.
/// </summary>
public class ItemReference
{
	public float trackDistance;
}
