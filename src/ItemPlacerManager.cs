using UnityEngine;

/// <summary>
/// Places the pickups along the track: each new chunk of the current path has a pickup slot every
/// slotSpacing metres along its middle, and PickupSpawnerManager says which pickup, if any, goes
/// in each. The pickup is queued on the chunk, which makes it and drops it with itself.
/// </summary>
public class ItemPlacerManager : MonoBehaviorSingleton<ItemPlacerManager>
{
	public float slotSpacing = 25f;
	public float heightAboveFloor = 1f;

	private int lastChunkId = -1;

	/// <summary>
	/// Starts over with the run: every chunk of the new track gets its slots, and the pickup
	/// distances start from 0.
	/// </summary>
	public void Reset()
	{
		lastChunkId = -1;
		MonoBehaviorSingleton<PickupSpawnerManager>.Instance.Reset(0f);
	}

	public void Update()
	{
		foreach (TrackChunkBehavior chunk in MonoBehaviorSingleton<TrackManager>.Instance.NewChunks(ref lastChunkId))
		{
			PlaceItems(chunk);
		}
	}

	private void PlaceItems(TrackChunkBehavior chunkBehavior)
	{
		TrackChunk chunk = chunkBehavior.chunk;
		for (float distance = slotSpacing * 0.5f; distance < chunk.Length(); distance += slotSpacing)
		{
			ItemReference slot = new ItemReference();
			slot.trackDistance = distance;
			string itemId = MonoBehaviorSingleton<PickupSpawnerManager>.Instance.GetNextItemId(slot, chunk);
			if (itemId.Length > 0)
			{
				TrackChunkHitInfo place = chunk.CalculateHitInfo(distance);
				chunkBehavior.QueueItem(itemId, GetItemType(itemId), place.hitPoint + place.hitNormal * heightAboveFloor);
			}
		}
	}

	/// <summary>
	/// The ids PickupSpawnerManager answers; any other is a points fruit.
	/// </summary>
	public static ItemType GetItemType(string itemId)
	{
		switch (itemId)
		{
		case "buck":
			return ItemType.Buck;
		case "mysterybox":
			return ItemType.MysteryBox;
		case "shield":
			return ItemType.Shield;
		case "Life":
			return ItemType.Life;
		case "treasure":
			return ItemType.Treasure;
		case "warp":
			return ItemType.Warp;
		default:
			return ItemType.Fruit;
		}
	}
}
