using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A clean world for each test, with its own PlayerPrefs file; scenes are built as the start
/// builds them.
/// </summary>
public abstract class Scene
{
	protected Scene()
	{
		Host.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + System.Environment.ProcessId + ".txt");
		Host.Reset(true);
		Host.SceneBuilder = Program.BuildScene;
		PlayerAccount.GameData = new FF_GameData();
		// Today's daily sign-in is taken: the main menu stays (MainMenuQuit opens LogIn_New otherwise).
		PlayerPrefs.SetInt("SignInTimeLast", System.DateTime.Now.DayOfYear);
		// Today's daily reward is paid: its popup shows only where a test asks for it.
		PlayerAccount.GameData.LastDailyReward = System.DateTime.Now;
		// What the next run starts with is kept in statics: each test starts from a plain run.
		LevelStartPreferences.ClearMob();
		LevelStartPreferences.ClearVersus();
		LevelStartPreferences.ResetStartTutorialFlag();
		LevelStartPreferences.SelectLocation(LocationType.FrozenLane, DifficultyType.Easy);
	}

	/// <summary>
	/// Builds the named scene the way the start does and runs its first frames.
	/// </summary>
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Run(30);
	}

	protected static string State
	{
		get { return GUI3DManager.Instance.TransitionManager.CurrentState; }
	}

	protected static void Go(string transition)
	{
		GUI3DManager.Instance.ExecuteTransition(transition);
		Host.Run(60);
	}

	protected static void Tap(string name)
	{
		Program.Tap(name);
		Host.Run(30);
	}
}
