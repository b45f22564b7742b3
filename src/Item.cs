using UnityEngine;

/// <summary>
/// A thing placed on the track (coin, trap, pickup, ...). The avatar finds it on the collider it
/// hits (or on that collider's parent or grandparent) and reads its settings; they are set on the
/// object, as for a prefab.
/// </summary>
public class Item : MonoBehaviour
{
	/// <summary>
	/// Id of the item in the item table; the bonus display tells fruits apart by it.
	/// </summary>
	public string itemId = string.Empty;

	public ItemType itemType;

	/// <summary>
	/// True when the avatar smashes the item instead of being stopped by it.
	/// </summary>
	public bool destroyableByAvatar;

	/// <summary>
	/// Passed to the avatar's Kill when the item kills it; 0 means no dismemberment.
	/// </summary>
	public int maxDismemberment = 1;
}
