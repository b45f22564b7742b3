using UnityEngine;

/// <summary>
/// A rival of a versus race: an avatar made from the scene's ghost original, held at the start
/// like the player. Without a recording it rides the track as any avatar does (no input); with
/// one, its GhostRecordingPlayer replays it and the avatar's own steps stand still. Its flags
/// (finish time) and state (alive or not) rank it like the player.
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
	/// A copy of original standing where the player stands, waiting for the race start.
	/// </summary>
	public static GhostAvatar Create(GhostAvatar original, GhostAvatarDescription description, GhostRecordedPosition[] path, Transform start)
	{
		GhostAvatar ghost = (GhostAvatar)Object.Instantiate(original);
		ghost.gameObject.SetActive(true);
		ghost.description = description;
		ghost.Initialize();
		ghost.trans.position = start.position;
		ghost.trans.rotation = start.rotation;
		ghost.recordingPlayer = ghost.GetComponent<GhostRecordingPlayer>();
		ghost.recordingPlayer.Setup(ghost, path);
		ghost.Reset(true, true);
		return ghost;
	}

	protected override void OnReset(bool newGame)
	{
		MonoBehaviorSingleton<VersusManager>.Instance.OnAvatarReset(this);
	}

	public void StartGhostRace()
	{
		StartRace();
		this.recordingPlayer.StartPlayback();
	}

	private new void Update()
	{
		if (!this.recordingPlayer.HasRecording)
		{
			base.Update();
		}
	}

	private new void FixedUpdate()
	{
		if (!this.recordingPlayer.HasRecording)
		{
			base.FixedUpdate();
		}
	}
}
