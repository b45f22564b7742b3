using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the chunk objects of the scene: returned ones are emptied and switched off, and handed
/// out again before new ones are made. It makes itself when first asked for and goes with the
/// scene.
/// </summary>
public class TrackChunkBehaviorPool : MonoBehaviorSingletonCreate<TrackChunkBehaviorPool>
{
	private Stack<TrackChunkBehavior> free = new Stack<TrackChunkBehavior>();

	public TrackChunkBehavior GetInstance(TrackChunk chunk)
	{
		TrackChunkBehavior behavior;
		if (free.Count > 0)
		{
			behavior = free.Pop();
			behavior.gameObject.SetActive(true);
		}
		else
		{
			GameObject chunkObject = new GameObject("TrackChunk");
			chunkObject.transform.parent = transform;
			behavior = chunkObject.AddComponent<TrackChunkBehavior>();
		}
		behavior.Setup(chunk);
		return behavior;
	}

	public void ReturnInstance(TrackChunkBehavior chunk)
	{
		chunk.Clear();
		chunk.gameObject.SetActive(false);
		free.Push(chunk);
	}
}
