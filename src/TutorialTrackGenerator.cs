using UnityEngine;

/// <summary>
/// The tutorial track. Its segments are laid in order; each tutorial step names its segment by
/// segmentId. While the tutorial interface is active, reaching the first chunk of the next step's
/// segment ends the running step (its EvaluateEnd gives the status passed on) and enables the next
/// one. Finishing is kept in the player preferences under "HasFnishedTutorial".
/// </summary>
public class TutorialTrackGenerator : TrackGenerator
{
	private const string FINISHED_KEY = "HasFnishedTutorial";
	private const string FINISHED_VALUE = "Has";

	private static TutorialTrackGenerator instance;

	/// <summary>
	/// The steps in the order they are played; without any set, the steps among the children.
	/// </summary>
	public TutorialStep[] steps;

	private bool guiActive;
	private int stepIndex = -1;
	private TutorialStepStatus lastStepStatus = TutorialStepStatus.None;

	public static TutorialTrackGenerator Instance
	{
		get { return instance; }
	}

	public bool TutorialFinished
	{
		get { return PlayerPrefs.GetString(FINISHED_KEY) == FINISHED_VALUE; }
	}

	private void Awake()
	{
		instance = this;
		if (steps == null || steps.Length == 0)
		{
			steps = GetComponentsInChildren<TutorialStep>();
		}
	}

	/// <summary>
	/// Starts the steps over and gives each step the segment it names.
	/// </summary>
	public override void ResetGenerator()
	{
		base.ResetGenerator();
		if (stepIndex >= 0)
		{
			steps[stepIndex].DisableTutorialStep();
		}
		stepIndex = -1;
		lastStepStatus = TutorialStepStatus.None;
		for (int i = 0; i < steps.Length; i++)
		{
			for (int j = 0; j < segments.Length; j++)
			{
				if (segments[j].id == steps[i].segmentId)
				{
					steps[i].segment = segments[j];
				}
			}
		}
	}

	/// <summary>
	/// Shows the tutorial interface and lets the steps run; nothing happens if it is already
	/// active.
	/// </summary>
	public void ActivateGUI()
	{
		if (!guiActive)
		{
			guiActive = true;
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoTutorialHud");
		}
	}

	/// <summary>
	/// Keeps the tutorial as done and hands the run over to the Hud.
	/// </summary>
	public void FinishTutorial()
	{
		guiActive = false;
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoHud");
		PlayerPrefs.SetString(FINISHED_KEY, FINISHED_VALUE);
		PlayerPrefs.Save();
		LevelStartPreferences.ResetStartTutorialFlag();
		PlaynomicsManager.OnTutorialDone();
	}

	/// <summary>
	/// Ends the tutorial at once and starts a normal run in its place.
	/// </summary>
	public void SkipTutorial()
	{
		if (stepIndex >= 0)
		{
			steps[stepIndex].DisableTutorialStep();
			stepIndex = -1;
		}
		MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
		FinishTutorial();
		MonoBehaviorSingleton<GameLogic>.Instance.Reset(false);
	}

	private void Update()
	{
		if (!guiActive || MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath.Generator != this)
		{
			return;
		}
		TrackChunk chunk = CharHelper.GetAvatar().physics.lastChunkBelowHitInfo.chunk;
		int next = stepIndex + 1;
		if (chunk != null && next < steps.Length && chunk.segment == steps[next].segment)
		{
			if (stepIndex >= 0)
			{
				lastStepStatus = steps[stepIndex].EvaluateEnd() ? TutorialStepStatus.Success : TutorialStepStatus.Fail;
				steps[stepIndex].DisableTutorialStep();
			}
			stepIndex = next;
			steps[stepIndex].EnableTutorialStep(lastStepStatus);
		}
	}
}
