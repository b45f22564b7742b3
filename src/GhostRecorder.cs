using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the player's run for a versus match: once every SampleInterval seconds of race time,
/// from the race start until the end line (that last sample marked EndRaceHit), the player's
/// place on the track (chunk, normalised distance along it, offset and rotation in the track's
/// frame there) and whether the player is dead or past the end line. A GhostRecordingPlayer plays the list back.
/// </summary>
public class GhostRecorder : MonoBehaviorSingleton<GhostRecorder>
{
	public const float SampleInterval = 0.1f;

	private List<GhostRecordedPosition> recordedPositions = new List<GhostRecordedPosition>();

	private bool recording;

	public List<GhostRecordedPosition> RecordedPositions
	{
		get
		{
			return this.recordedPositions;
		}
	}

	public void Reset()
	{
		this.recordedPositions.Clear();
		this.recording = false;
	}

	public void StartRecording()
	{
		this.recording = true;
	}

	public void Update()
	{
		if (!this.recording || !CharHelper.Available)
		{
			return;
		}
		PlayerAvatar avatar = CharHelper.GetAvatar();
		TrackChunkHitInfo below = avatar.physics.lastChunkBelowHitInfo;
		if (below.chunk == null)
		{
			return;
		}
		if (avatar.flags.versusEndHit)
		{
			this.recording = false;
		}
		if (avatar.flags.versusEndHit || GameLogic.RaceTime >= this.recordedPositions.Count * SampleInterval)
		{
			Quaternion frame = Quaternion.Inverse(Quaternion.LookRotation(below.waypoint.forward, below.waypoint.normal));
			GhostRecordedPosition position = new GhostRecordedPosition();
			position.time = avatar.flags.versusEndHit ? avatar.flags.versusEndHitRaceTimeMs / 1000f : GameLogic.RaceTime;
			position.chunkNumber = below.chunk.id;
			position.trackDistanceNormalized = (below.pathDistanceAbsolute - below.chunk.absoluteDistance) / below.chunk.Length();
			position.trackPositionOffset = frame * (avatar.trans.position - below.waypoint.position);
			position.localRotation = frame * avatar.trans.rotation;
			position.animationFlags = AnimationFlags(avatar);
			this.recordedPositions.Add(position);
		}
	}

	private static GhostRecorderAnimationFlags AnimationFlags(PlayerAvatar avatar)
	{
		GhostRecorderAnimationFlags flags = GhostRecorderAnimationFlags.Idle;
		if (!avatar.Alive)
		{
			flags |= GhostRecorderAnimationFlags.Dead;
		}
		if (avatar.flags.versusEndHit)
		{
			flags |= GhostRecorderAnimationFlags.EndRaceHit;
		}
		return flags;
	}
}
