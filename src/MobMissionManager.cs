using UnityEngine;

/// <summary>
/// The run of a mob (a timed online challenge, picked with LevelStartPreferences.SelectMob): the
/// mob, its mission (the Mission under this object) and how the run ends. The run is won when the
/// mission is completed, and lost when the mob's time limit or its timed bomb runs out first.
/// A won run counts one more qualification for the mob; reaching the objective completes the mob.
/// The end of the run is announced with a MobFinishedEvent. The mission reports to this manager.
/// </summary>
public class MobMissionManager : MonoBehaviorSingleton<MobMissionManager>, IMissionProgressReceiver
{
	private Mission mission;

	private bool finished;

	private bool won;

	private float bombRemainingTime;

	protected override void Initialize()
	{
		mission = GetComponentInChildren<Mission>();
	}

	public FredMobData CurrentMob
	{
		get { return LevelStartPreferences.MobData; }
	}

	/// <summary>
	/// True while the run under way is a mob run.
	/// </summary>
	public bool IsMobActive
	{
		get { return LevelStartPreferences.GameMode == GameMode.Mob && CurrentMob != null; }
	}

	public Mission CurrentMission
	{
		get { return IsMobActive ? mission : null; }
	}

	public bool CurrentMobFinished
	{
		get { return finished; }
	}

	public bool CurrentMobWon
	{
		get { return won; }
	}

	/// <summary>
	/// Seconds left before the timed bomb goes off.
	/// </summary>
	public float BombRemainingTime
	{
		get { return bombRemainingTime; }
	}

	/// <summary>
	/// A run starts: the mob's mission, the bomb and the result start again.
	/// </summary>
	public void SessionStarted()
	{
		finished = false;
		won = false;
		bombRemainingTime = 0f;
		if (IsMobActive)
		{
			bombRemainingTime = CurrentMob.Requirements.BombTime;
		}
		if (mission != null)
		{
			mission.progress = 0;
			mission.completed = false;
			mission.missionActive = IsMobActive;
			mission.Listen(this);
		}
	}

	public void MissionProgress(Mission mission, bool reportProgress)
	{
	}

	public void MissionCompleted(Mission mission, bool isSkip)
	{
		mission.completed = true;
	}

	private void Update()
	{
		if (!IsMobActive || finished || PauseManager.Pause)
		{
			return;
		}
		FredMobData.MobRequirements requirements = CurrentMob.Requirements;
		if (mission != null && mission.completed)
		{
			Finish(true);
		}
		else if (requirements.MaxTime > 0 && GameLogic.PlayTime >= requirements.MaxTime)
		{
			Finish(false);
		}
		else if (requirements.BombType == FredMobBombType.TIMED_BOMB_MISSION)
		{
			bombRemainingTime -= Time.deltaTime;
			if (bombRemainingTime <= 0f)
			{
				bombRemainingTime = 0f;
				Finish(false);
			}
		}
	}

	private void Finish(bool win)
	{
		finished = true;
		won = win;
		if (win)
		{
			FredMobData mob = CurrentMob;
			mob.QualifCurrent++;
			StartupInfoManager.UpdateCurrentMobProgress(mob.QualifCurrent);
			if (mob.QualifCurrent >= mob.QualifObjective)
			{
				StartupInfoManager.CompleteCurrentMob();
				FredMobCompletedMobs.AddCompletedMob(mob.ChallengeId, DateUtil.ConvertToDateTime(mob.StartDate).AddDays(mob.ChallengeDurationInDays));
			}
		}
		GameEventDispatcher.Dispatch(this, new MobFinishedEvent());
	}
}
