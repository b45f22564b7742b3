using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ghost rivals of a versus race. Reset makes them for the race about to start, standing at
/// the player's start: one per rider of a single-player stage (no recording: they stay at the
/// start), or the sender of a reply match, following the sender's recorded run. StartRace sets
/// them running together with the player and starts recording the player's run.
/// </summary>
public class GhostManager : MonoBehaviorSingleton<GhostManager>
{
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
		Vector3 start = CharHelper.Available ? CharHelper.GetAvatarPosition() : Vector3.zero;
		switch (GameModeManager.GetMode())
		{
		case GameMode.VersusSinglePlayer:
			foreach (GhostAvatarDescription description in MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusSinglePlayer.ghosts)
			{
				this.ghosts.Add(GhostAvatar.Create(description, null, start));
			}
			break;
		case GameMode.VersusMultiplayerReplyMatch:
		{
			VersusMatchData matchData = MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusMultiplayer.matchData;
			this.ghosts.Add(GhostAvatar.Create(matchData.GetSenderDescription(), matchData.GetSenderPath(), start));
			break;
		}
		}
	}

	public void StartRace()
	{
		float startDistance = CharHelper.Available ? CharHelper.GetAvatar().physics.lastChunkBelowHitInfo.pathDistanceAbsolute : 0f;
		foreach (GhostAvatar ghost in this.ghosts)
		{
			ghost.StartGhostRace(startDistance);
		}
		if (MonoBehaviorSingleton<GhostRecorder>.IsAvailable())
		{
			MonoBehaviorSingleton<GhostRecorder>.Instance.StartRecording();
		}
	}
}
