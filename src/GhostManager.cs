using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ghost rivals of a versus race. Reset makes them for the race about to start from the
/// scene's ghost original, standing at the player's start: one per rider of a single-player stage
/// (no recording: they ride), or the sender of a reply match, replaying the sender's recorded run.
/// StartRace sets them running together with the player and starts recording the player's run.
/// </summary>
public class GhostManager : MonoBehaviorSingleton<GhostManager>
{
	public GhostAvatar ghostPrefab;

	private List<GhostAvatar> ghosts = new List<GhostAvatar>();

	public List<GhostAvatar> GetGhosts()
	{
		return this.ghosts;
	}

	public void Reset()
	{
		foreach (GhostAvatar ghost in this.ghosts)
		{
			Object.Destroy(ghost.gameObject);
		}
		this.ghosts.Clear();
		if (MonoBehaviorSingleton<GhostRecorder>.IsAvailable())
		{
			MonoBehaviorSingleton<GhostRecorder>.Instance.Reset();
		}
		Transform start = CharHelper.GetAvatar().trans;
		switch (GameModeManager.GetMode())
		{
		case GameMode.VersusSinglePlayer:
			foreach (GhostAvatarDescription description in MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusSinglePlayer.ghosts)
			{
				this.ghosts.Add(GhostAvatar.Create(this.ghostPrefab, description, null, start));
			}
			break;
		case GameMode.VersusMultiplayerReplyMatch:
		{
			VersusMatchData matchData = MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusMultiplayer.matchData;
			this.ghosts.Add(GhostAvatar.Create(this.ghostPrefab, matchData.GetSenderDescription(), matchData.GetSenderPath(), start));
			break;
		}
		}
	}

	public void StartRace()
	{
		foreach (GhostAvatar ghost in this.ghosts)
		{
			ghost.StartGhostRace();
		}
		if (MonoBehaviorSingleton<GhostRecorder>.IsAvailable())
		{
			MonoBehaviorSingleton<GhostRecorder>.Instance.StartRecording();
		}
	}
}
