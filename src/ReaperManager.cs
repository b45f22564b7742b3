using UnityEngine;

/// <summary>
/// Grimmy the reaper chases the player down the track at reaperSpeed. How far behind he is grows
/// while the player goes faster (up to startDistance, where each run and each respawn starts him)
/// and shrinks while the player is slower or stopped; under closeDistance he is close (the player shows terror and
/// the distance run with him close counts in the flags), and at 0 he has caught the player.
/// He only chases where the game mode allows him, outside the introduction and the tutorial.
/// </summary>
public class ReaperManager : MonoBehaviorSingleton<ReaperManager>
{
	public float startDistance = 40f;
	public float closeDistance = 10f;
	public float reaperSpeed = 20f;

	private float distanceBehind;

	public bool IsReaperClose
	{
		get { return distanceBehind < closeDistance; }
	}

	protected override void Initialize()
	{
		Reset();
		// A respawned player starts again with the reaper as far behind as at the run's start.
		GameEventDispatcher.AddListener(PlayerRespawnEvent.NAME, OnPlayerRespawn);
	}

	private void OnPlayerRespawn(object sender, GameEvent e)
	{
		Reset();
	}

	public void Reset()
	{
		distanceBehind = startDistance;
	}

	public void Update()
	{
		if (PauseManager.Pause || !GameModeManager.AllowReaper()
			|| MonoBehaviorSingleton<IntroductionManager>.Instance.IsIntroductionActive()
			|| MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive)
		{
			return;
		}
		PlayerAvatar player = CharHelper.GetAvatar();
		if (player == null || !player.Alive)
		{
			return;
		}
		float playerSpeed = Mathf.Max(0f, player.physics.GetSpeedForward());
		distanceBehind = Mathf.Min(startDistance, distanceBehind + (playerSpeed - reaperSpeed) * Time.deltaTime);
		if (IsReaperClose)
		{
			player.flags.reaperCloseDistance += playerSpeed * Time.deltaTime;
		}
		if (distanceBehind <= 0f)
		{
			distanceBehind = 0f;
			player.Kill(AvatarDeathType.KilledByReaper, 1);
		}
	}
}
