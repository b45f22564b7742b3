using UnityEngine;

/// <summary>
/// A rival of a versus race: an avatar that is not driven by input or physics but follows a
/// recorded run through its GhostRecordingPlayer. It has the avatar's flags (health, finish time)
/// and state machine (alive or not) so the race ranks it like the player; it does not collide
/// and is not drawn.
/// </summary>
public class GhostAvatar : Avatar
{
	private GhostAvatarDescription description;

	private GhostRecordingPlayer recordingPlayer;

	public GhostAvatarDescription ghostDescription
	{
		get
		{
			return this.description;
		}
	}

	public GhostRecordingPlayer ghostRecordingPlayer
	{
		get
		{
			return this.recordingPlayer;
		}
	}

	/// <summary>
	/// Builds a ghost on a new object, standing at the first recorded position (or at position
	/// when there is no recording).
	/// </summary>
	public static GhostAvatar Create(GhostAvatarDescription description, Vector3[] path, Vector3 position)
	{
		GameObject go = new GameObject("Ghost");
		go.transform.position = position;
		go.AddComponent<AvatarFlags>();
		go.AddComponent<AvatarStateMachine>();
		go.AddComponent<GhostRecordingPlayer>();
		GhostAvatar ghost = go.AddComponent<GhostAvatar>();
		ghost.Setup(description, path);
		return ghost;
	}

	private void Setup(GhostAvatarDescription description, Vector3[] path)
	{
		this.description = description;
		this.trans = base.transform;
		this.flags = GetComponent<AvatarFlags>();
		this.flags.avatar = this;
		this.flags.health = 100;
		this.avatarStateMachine = GetComponent<AvatarStateMachine>();
		this.avatarStateMachine.InitStateMachine();
		this.recordingPlayer = GetComponent<GhostRecordingPlayer>();
		this.recordingPlayer.Setup(this, path);
	}

	/// <summary>
	/// Starts the playback from the player's distance along the track.
	/// </summary>
	public void StartGhostRace(float startDistance)
	{
		this.recordingPlayer.StartPlayback(startDistance);
	}

	// The recording moves the ghost: the avatar's input, state and physics steps do not run.
	private new void Update()
	{
	}

	private new void FixedUpdate()
	{
	}
}
