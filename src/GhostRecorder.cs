using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the player's run for a versus match: the player's position once every SampleInterval
/// seconds of race time, from the race start until the end line. Sample i is at i * SampleInterval
/// seconds, so a GhostRecordingPlayer can play the list back.
/// </summary>
public class GhostRecorder : MonoBehaviorSingleton<GhostRecorder>
{
	public const float SampleInterval = 0.1f;

	private List<Vector3> recordedPositions = new List<Vector3>();

	private bool recording;

	public List<Vector3> RecordedPositions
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
		if (avatar.flags.versusEndHit)
		{
			this.recording = false;
			return;
		}
		while (GameLogic.RaceTime >= this.recordedPositions.Count * SampleInterval)
		{
			this.recordedPositions.Add(avatar.transform.position);
		}
	}
}
