using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene object of a live chunk: it stands at the chunk's start, facing along it, and holds
/// the chunk's items. Items are queued first and made a few at a time by CreateItemsInQueue, as
/// children of this object.
/// </summary>
public class TrackChunkBehavior : MonoBehaviour
{
	private class QueuedItem
	{
		public string itemId;
		public ItemType itemType;
		public Vector3 position;
	}

	public TrackChunk chunk;

	private List<QueuedItem> queue = new List<QueuedItem>();
	private List<Item> items = new List<Item>();

	public void Setup(TrackChunk newChunk)
	{
		chunk = newChunk;
		TrackWaypoint first = chunk.FirstWaypoint();
		transform.position = first.position;
		transform.rotation = Quaternion.LookRotation(first.forward, first.normal);
	}

	public void QueueItem(string itemId, ItemType itemType, Vector3 position)
	{
		QueuedItem queued = new QueuedItem();
		queued.itemId = itemId;
		queued.itemType = itemType;
		queued.position = position;
		queue.Add(queued);
	}

	/// <summary>
	/// Makes the oldest queued item; false when the queue was empty.
	/// </summary>
	public bool CreateItemsInQueue()
	{
		if (queue.Count == 0)
		{
			return false;
		}
		QueuedItem queued = queue[0];
		queue.RemoveAt(0);
		GameObject itemObject = new GameObject(queued.itemId);
		itemObject.SetActive(false);
		itemObject.transform.parent = transform;
		itemObject.transform.position = queued.position;
		Item item = itemObject.AddComponent<Item>();
		item.itemId = queued.itemId;
		item.itemType = queued.itemType;
		// A trap is smashed by what protects the avatar (a shield, the snowball, luck).
		item.destroyableByAvatar = queued.itemType == ItemType.Trap;
		// The player's broadcaster touches it (no collision engine): traps on the damaging layer 15,
		// pickups with a collider on the magnet's layer 14.
		bool pickup = queued.itemType != ItemType.Trap && queued.itemType != ItemType.Breakable;
		itemObject.AddComponent<PlayerCollisionReceiver>().collisionLayer = pickup ? PlayerCollisionLayer.Pickup : PlayerCollisionLayer.Item;
		itemObject.layer = (queued.itemType == ItemType.Trap) ? 15 : (pickup ? 14 : 0);
		if (pickup)
		{
			itemObject.AddComponent<Collider>();
		}
		itemObject.SetActive(true);
		items.Add(item);
		return true;
	}

	public bool HasItem(string itemId)
	{
		return queue.Exists(q => q.itemId == itemId) || items.Exists(i => IsOnTrack(i) && i.itemId == itemId);
	}

	public bool HasItemType(ItemType itemType)
	{
		return queue.Exists(q => q.itemType == itemType) || items.Exists(i => IsOnTrack(i) && i.itemType == itemType);
	}

	/// <summary>
	/// A collected or smashed item is switched off or destroyed, and is no longer on the track.
	/// </summary>
	private static bool IsOnTrack(Item item)
	{
		return item != null && item.gameObject.activeSelf;
	}

	/// <summary>
	/// Drops the queue and destroys the items made, before the object goes back to the pool.
	/// </summary>
	public void Clear()
	{
		queue.Clear();
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i] != null)
			{
				Destroy(items[i].gameObject);
			}
		}
		items.Clear();
		chunk = null;
	}
}
