using UnityEngine;

/// <summary>
/// Plays a run recorded by GhostRecorder back on a ghost: at each race time it places the ghost
/// between the two samples around that time, on the chunks of the same number of this race's
/// track (laid from the same seed). A ghost without a recording rides by itself, and its distance
/// is the one its physics finds under it.
/// </summary>
public class GhostRecordingPlayer : MonoBehaviour
{
	public float travelledDistanceAbsolute;

	private GhostAvatar ghost;

	private GhostRecordedPosition[] path;

	private int index;

	private bool playing;

	public bool HasRecording
	{
		get
		{
			return this.path != null && this.path.Length > 0;
		}
	}

	public void Setup(GhostAvatar ghost, GhostRecordedPosition[] path)
	{
		this.ghost = ghost;
		this.path = path;
		this.index = 0;
		this.playing = false;
	}

	public void StartPlayback()
	{
		this.playing = true;
	}

	public void Update()
	{
		if (!this.HasRecording)
		{
			this.travelledDistanceAbsolute = this.ghost.physics.lastChunkBelowHitInfo.pathDistanceAbsolute;
			return;
		}
		if (!this.playing || !this.ghost.Alive)
		{
			return;
		}
		while (this.index + 1 < this.path.Length && this.path[this.index + 1].time <= GameLogic.RaceTime)
		{
			this.index++;
		}
		GhostRecordedPosition a = this.path[this.index];
		GhostRecordedPosition b = this.path[Mathf.Min(this.index + 1, this.path.Length - 1)];
		float t = b.time > a.time ? Mathf.Clamp01((GameLogic.RaceTime - a.time) / (b.time - a.time)) : 1f;
		TrackPath track = MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath;
		this.travelledDistanceAbsolute = Mathf.Lerp(track.GetTrackDistanceUpToChunk(a.chunkNumber, a.trackDistanceNormalized), track.GetTrackDistanceUpToChunk(b.chunkNumber, b.trackDistanceNormalized), t);
		TrackChunkBehavior chunkA = track.GetChunkBehavior(a.chunkNumber);
		TrackChunkBehavior chunkB = track.GetChunkBehavior(b.chunkNumber);
		if (chunkA != null && chunkB != null)
		{
			Quaternion rotationA;
			Quaternion rotationB;
			Vector3 positionA = Place(chunkA.chunk, a, out rotationA);
			Vector3 positionB = Place(chunkB.chunk, b, out rotationB);
			this.ghost.trans.position = Vector3.Lerp(positionA, positionB, t);
			this.ghost.trans.rotation = t < 1f ? rotationA : rotationB;
		}
		GhostRecorderAnimationFlags reached = t < 1f ? a.animationFlags : b.animationFlags;
		if ((reached & GhostRecorderAnimationFlags.Dead) != 0)
		{
			this.ghost.Kill(0);
		}
		else if ((reached & GhostRecorderAnimationFlags.EndRaceHit) != 0)
		{
			this.ghost.flags.VersusEndHit();
		}
	}

	private static Vector3 Place(TrackChunk chunk, GhostRecordedPosition sample, out Quaternion rotation)
	{
		TrackWaypoint waypoint = chunk.CalculateHitInfo(sample.trackDistanceNormalized * chunk.Length()).waypoint;
		Quaternion frame = Quaternion.LookRotation(waypoint.forward, waypoint.normal);
		rotation = frame * sample.localRotation;
		return waypoint.position + frame * sample.trackPositionOffset;
	}
}
