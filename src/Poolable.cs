/// <summary>
/// Contract for pooled objects, exposing a single Reset.
/// </summary>
public interface Poolable
{
	void Reset ();
}
