using UnityEngine;

/// <summary>
/// Plays a run recorded by GhostRecorder back on a ghost: at each race time it places the ghost
/// between the two samples around that time. The distance along the track is the distance the
/// player had at the race start plus the length of the path run so far. Once past the last sample
/// the ghost stands at the end and its finish time is set.
/// </summary>
public class GhostRecordingPlayer : MonoBehaviour
{
	public float travelledDistanceAbsolute;

	private GhostAvatar ghost;

	private Vector3[] path;

	private float[] pathDistances;

	private float startDistance;

	private bool playing;

	public void Setup(GhostAvatar ghost, Vector3[] path)
	{
		this.ghost = ghost;
		this.path = path;
		this.playing = false;
		if (path == null)
		{
			return;
		}
		this.pathDistances = new float[path.Length];
		for (int i = 1; i < path.Length; i++)
		{
			this.pathDistances[i] = this.pathDistances[i - 1] + Vector3.Distance(path[i - 1], path[i]);
		}
		if (path.Length > 0)
		{
			base.transform.position = path[0];
		}
	}

	/// <summary>
	/// Starts once; a second call during the same race changes nothing.
	/// </summary>
	public void StartPlayback(float startDistance)
	{
		if (this.playing)
		{
			return;
		}
		this.playing = true;
		this.startDistance = startDistance;
		this.travelledDistanceAbsolute = startDistance;
	}

	public void Update()
	{
		if (!this.playing || this.path == null || this.path.Length == 0)
		{
			return;
		}
		float sample = GameLogic.RaceTime / GhostRecorder.SampleInterval;
		int last = this.path.Length - 1;
		if (sample >= last)
		{
			base.transform.position = this.path[last];
			this.travelledDistanceAbsolute = this.startDistance + this.pathDistances[last];
			if (!this.ghost.flags.versusEndHit)
			{
				this.ghost.flags.versusEndHit = true;
				this.ghost.flags.versusEndHitRaceTimeMs = (int)(last * GhostRecorder.SampleInterval * 1000f);
			}
			return;
		}
		int index = (int)sample;
		float t = sample - index;
		base.transform.position = Vector3.Lerp(this.path[index], this.path[index + 1], t);
		this.travelledDistanceAbsolute = this.startDistance + Mathf.Lerp(this.pathDistances[index], this.pathDistances[index + 1], t);
	}
}
