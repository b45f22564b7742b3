using UnityEngine;

/// <summary>
/// Lays chunks one after another for a TrackPath. Each chunk follows its segment, and the segments
/// come in the order of the segments list, starting again from loopFromSegment after the last. A
/// chunk starts where the last one ended, heading the way it ended; the first starts at the
/// path's default position and heading. Without segments set, one default Segment is used.
/// </summary>
public class TrackGenerator : MonoBehaviour
{
	public Segment[] segments = new Segment[0];
	public int loopFromSegment;

	/// <summary>
	/// The segment of the straight chunks (GetStraightChunk); only its turn is ignored.
	/// </summary>
	public Segment straightSegment = new Segment();

	private int segmentIndex;
	private int chunksLeftInSegment;
	private Segment currentSegment;
	private int nextChunkId;

	/// <summary>
	/// Starts the track over: first segment, chunk ids from 0.
	/// </summary>
	public virtual void ResetGenerator()
	{
		if (segments == null || segments.Length == 0)
		{
			segments = new Segment[] { new Segment() };
		}
		segmentIndex = -1;
		chunksLeftInSegment = 0;
		currentSegment = null;
		nextChunkId = 0;
	}

	public TrackChunkBehavior GetNextChunk(TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
	{
		if (chunksLeftInSegment == 0)
		{
			currentSegment = PickSegment();
			chunksLeftInSegment = currentSegment.chunkCount;
		}
		chunksLeftInSegment--;
		return CreateChunk(currentSegment, currentSegment.chunkLength, currentSegment.turnPerChunk, lastChunk, defaultPosition, defaultRotation);
	}

	/// <summary>
	/// A chunk of chunkLenght of the straight segment that does not turn.
	/// </summary>
	public TrackChunkBehavior GetStraightChunk(float chunkLenght, TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
	{
		return CreateChunk(straightSegment, chunkLenght, 0f, lastChunk, defaultPosition, defaultRotation);
	}

	/// <summary>
	/// Queues the segment's coins on the chunk, evenly spaced along a line of the floor: the chunks'
	/// lines take turns in the middle, right and left, 2 m inside the edges, so that an avatar held
	/// by a wall (1 m inside) still collects.
	/// </summary>
	public virtual void AddItemsChunk(TrackChunkBehavior newChunk)
	{
		TrackChunk chunk = newChunk.chunk;
		int coins = chunk.segment.coinsPerChunk;
		for (int i = 0; i < coins; i++)
		{
			TrackChunkHitInfo place = chunk.CalculateHitInfo(chunk.Length() * (i + 0.5f) / coins);
			newChunk.QueueItem("coin", ItemType.Coin, place.waypoint.GetTrackPosition(((chunk.id + 1) % 3 - 1) * (place.waypoint.halfWidth - 2f)) + place.hitNormal);
		}
	}

	/// <summary>
	/// The segment for the next run of chunks: the list in order, then again from loopFromSegment.
	/// </summary>
	protected virtual Segment PickSegment()
	{
		segmentIndex++;
		if (segmentIndex >= segments.Length)
		{
			segmentIndex = Mathf.Min(loopFromSegment, segments.Length - 1);
		}
		return segments[segmentIndex];
	}

	private TrackChunkBehavior CreateChunk(Segment segment, float length, float turn, TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
	{
		Vector3 start = defaultPosition;
		Vector3 forward = defaultRotation * Vector3.forward;
		float absoluteDistance = 0f;
		if (lastChunk != null)
		{
			TrackWaypoint end = lastChunk.waypoints[lastChunk.waypoints.Length - 1];
			start = end.position;
			forward = end.forward;
			absoluteDistance = lastChunk.absoluteDistance + lastChunk.Length();
		}
		float heading = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
		TrackChunk chunk = new TrackChunk(nextChunkId, segment, length, turn, start, heading, absoluteDistance);
		nextChunkId++;
		return TrackChunkBehaviorPool.Instance.GetInstance(chunk);
	}
}
