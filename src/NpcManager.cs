using UnityEngine;

/// <summary>
/// Puts the penguins and eskimos on the track: each new chunk past startDistance gets one with
/// npcChance, somewhere across its floor, when the game mode allows NPCs and the tutorial is not
/// on. An NPC is a breakable item queued on the chunk, which makes it and drops it with itself.
/// </summary>
public class NpcManager : MonoBehaviorSingleton<NpcManager>
{
	public float npcChance = 0.3f;
	public float startDistance = 150f;

	private int lastChunkId = -1;

	public void Reset()
	{
		lastChunkId = -1;
	}

	public void Update()
	{
		foreach (TrackChunkBehavior chunk in MonoBehaviorSingleton<TrackManager>.Instance.NewChunks(ref lastChunkId))
		{
			if (GameModeManager.AllowCreateNpcs() && !MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive
				&& chunk.chunk.absoluteDistance >= startDistance && Random.value < npcChance)
			{
				PlaceNpc(chunk);
			}
		}
	}

	private void PlaceNpc(TrackChunkBehavior chunkBehavior)
	{
		TrackChunk chunk = chunkBehavior.chunk;
		TrackChunkHitInfo place = chunk.CalculateHitInfo(Random.Range(0f, chunk.Length()));
		Vector3 position = place.waypoint.GetTrackPosition(Random.Range(-0.7f, 0.7f) * place.waypoint.halfWidth);
		NpcType npcType = Random.value < 0.5f ? NpcType.Penguin : NpcType.Eskimo;
		chunkBehavior.QueueItem(npcType.ToString().ToLower(), ItemType.Breakable, position);
	}
}
