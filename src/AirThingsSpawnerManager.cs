using UnityEngine;

/// <summary>
/// Puts skullies up in the air: each new chunk past startDistance gets, with arcChance, an arc of
/// coinsPerArc coins over its middle, up to arcHeight above the floor, to be caught in a jump. The
/// coins are queued on the chunk, which makes them and drops them with itself.
/// </summary>
public class AirThingsSpawnerManager : MonoBehaviorSingleton<AirThingsSpawnerManager>
{
	public float arcChance = 0.2f;
	public int coinsPerArc = 5;
	public float arcHeight = 4f;
	public float startDistance = 100f;

	private int lastChunkId = -1;

	public void Reset()
	{
		lastChunkId = -1;
	}

	public void Update()
	{
		foreach (TrackChunkBehavior chunk in MonoBehaviorSingleton<TrackManager>.Instance.NewChunks(ref lastChunkId))
		{
			if (!MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive
				&& chunk.chunk.absoluteDistance >= startDistance && Random.value < arcChance)
			{
				PlaceArc(chunk);
			}
		}
	}

	/// <summary>
	/// The arc spans the middle half of the chunk: low at its ends, arcHeight at its middle.
	/// </summary>
	private void PlaceArc(TrackChunkBehavior chunkBehavior)
	{
		TrackChunk chunk = chunkBehavior.chunk;
		for (int i = 0; i < coinsPerArc; i++)
		{
			float t = (i + 0.5f) / coinsPerArc;
			TrackChunkHitInfo place = chunk.CalculateHitInfo(chunk.Length() * (0.25f + 0.5f * t));
			float height = 1f + (arcHeight - 1f) * Mathf.Sin(t * Mathf.PI);
			chunkBehavior.QueueItem("coin", ItemType.Coin, place.hitPoint + place.hitNormal * height);
		}
	}
}
