using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dresses the hills beside the track: each new chunk gets decorationsPerChunk plain objects
/// (trees and rocks, named after decorationNames) standing off either side of its floor, when the
/// game mode allows automatic decorations. A decoration goes when its chunk is gone; Reset
/// removes them all.
/// </summary>
public class DecorationManager : MonoBehaviorSingleton<DecorationManager>
{
	private class Decoration
	{
		public GameObject gameObject;
		public TrackChunk chunk;
	}

	public string[] decorationNames = { "Tree", "Rock" };
	public int decorationsPerChunk = 2;
	public float minSideDistance = 2f;
	public float maxSideDistance = 15f;

	private List<Decoration> decorations = new List<Decoration>();
	private int lastChunkId = -1;

	public void Reset()
	{
		for (int i = 0; i < decorations.Count; i++)
		{
			Destroy(decorations[i].gameObject);
		}
		decorations.Clear();
		lastChunkId = -1;
	}

	public void Update()
	{
		TrackPath path = MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath;
		if (path == null || path.GetLastChunk() == null)
		{
			return;
		}
		for (int i = decorations.Count - 1; i >= 0; i--)
		{
			if (!path.IsChunkAlive(decorations[i].chunk))
			{
				Destroy(decorations[i].gameObject);
				decorations.RemoveAt(i);
			}
		}
		foreach (TrackChunkBehavior chunk in MonoBehaviorSingleton<TrackManager>.Instance.NewChunks(ref lastChunkId))
		{
			if (GameModeManager.AllowAutomaticDecorations())
			{
				Decorate(chunk.chunk);
			}
		}
	}

	private void Decorate(TrackChunk chunk)
	{
		for (int i = 0; i < decorationsPerChunk; i++)
		{
			TrackChunkHitInfo place = chunk.CalculateHitInfo(Random.Range(0f, chunk.Length()));
			float side = place.waypoint.halfWidth + Random.Range(minSideDistance, maxSideDistance);
			Decoration decoration = new Decoration();
			decoration.chunk = chunk;
			decoration.gameObject = new GameObject(decorationNames[Random.Range(0, decorationNames.Length)]);
			decoration.gameObject.transform.parent = transform;
			decoration.gameObject.transform.position = place.waypoint.GetTrackPosition(Random.value < 0.5f ? -side : side);
			decoration.gameObject.transform.rotation = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
			decorations.Add(decoration);
		}
	}
}
