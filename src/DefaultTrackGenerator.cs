using UnityEngine;

/// <summary>
/// The endless track of a normal run. After the first segment the next one is drawn at random
/// from the segments from loopFromSegment on. Without segments set it lays a straight start, then
/// straight runs, bends to either side and open straights without walls.
/// </summary>
public class DefaultTrackGenerator : TrackGenerator
{
	private static DefaultTrackGenerator instance;

	private bool started;

	public static DefaultTrackGenerator Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// The location the run was started in.
	/// </summary>
	public LocationType ActiveLocation
	{
		get { return LevelStartPreferences.Location; }
	}

	private void Awake()
	{
		instance = this;
		if (segments == null || segments.Length == 0)
		{
			Segment left = new Segment();
			left.turnPerChunk = -15f;
			Segment right = new Segment();
			right.turnPerChunk = 15f;
			// A straight run along a cliff: no walls, so the avatar can fall off either side.
			Segment open = new Segment();
			open.hasLeftWall = false;
			open.hasRightWall = false;
			segments = new Segment[] { new Segment(), left, right, open };
			loopFromSegment = 0;
		}
	}

	public override void ResetGenerator()
	{
		base.ResetGenerator();
		started = false;
	}

	protected override Segment PickSegment()
	{
		if (!started)
		{
			started = true;
			return segments[0];
		}
		return segments[Random.Range(loopFromSegment, segments.Length)];
	}
}
