using UnityEngine;

/// <summary>
/// What the next run starts with: the game mode and the data of that mode (location and
/// difficulty, versus data, match and friend, mob), the level picked on the map and the tutorial
/// flag. The menus select; GameModeManager, GameLogic and VersusManager read it in the next scene.
/// IsDirty tells that the selection changed since the last ResetDirty.
/// </summary>
public class LevelStartPreferences
{
	private static GameMode gameMode = GameMode.Normal;

	private static LocationType location = LocationType.FrozenLane;

	private static DifficultyType difficulty = DifficultyType.Easy;

	private static VersusData versusData;

	private static VersusMatchData matchData;

	private static SocialUserFriend multiplayerSendMatchFriend;

	private static FredMobData mobData;

	private static bool isDirty;

	private static bool startTutorial;

	/// <summary>
	/// The level picked on the map; levels start at 1.
	/// </summary>
	public static int CurrentLevelSelect { get; set; } = 1;

	public static GameMode GameMode
	{
		get { return gameMode; }
	}

	public static LocationType Location
	{
		get { return location; }
	}

	public static DifficultyType Difficulty
	{
		get { return difficulty; }
	}

	public static VersusData VersusData
	{
		get { return versusData; }
	}

	public static VersusMatchData MatchData
	{
		get { return matchData; }
	}

	public static SocialUserFriend MultiplayerSendMatchFriend
	{
		get { return multiplayerSendMatchFriend; }
	}

	public static FredMobData MobData
	{
		get { return mobData; }
	}

	public static bool IsDirty
	{
		get { return isDirty; }
	}

	/// <summary>
	/// True when the run should start with the tutorial.
	/// </summary>
	public static bool StartTutorial
	{
		get { return startTutorial; }
	}

	/// <summary>
	/// A normal run at this location and difficulty.
	/// </summary>
	public static void SelectLocation(LocationType newLocation, DifficultyType newDifficulty)
	{
		if (gameMode != GameMode.Normal || location != newLocation || difficulty != newDifficulty)
		{
			isDirty = true;
		}
		gameMode = GameMode.Normal;
		location = newLocation;
		difficulty = newDifficulty;
	}

	public static void SelectVersusSinglerPlayer(VersusData newVersusData)
	{
		if (gameMode != GameMode.VersusSinglePlayer || versusData != newVersusData)
		{
			isDirty = true;
		}
		gameMode = GameMode.VersusSinglePlayer;
		versusData = newVersusData;
	}

	/// <summary>
	/// A race whose result is sent to selectedFriend as a new match.
	/// </summary>
	public static void SelectVersusMultiplayerSendMatch(VersusMultiplayerData newVersusData, SocialUserFriend selectedFriend)
	{
		isDirty = true;
		gameMode = GameMode.VersusMultiplayerSendMatch;
		versusData = newVersusData;
		multiplayerSendMatchFriend = selectedFriend;
	}

	/// <summary>
	/// A race that answers a match received from a friend.
	/// </summary>
	public static void SelectVersusMultiplayerReplyMatch(VersusMatchData newMatchData)
	{
		isDirty = true;
		gameMode = GameMode.VersusMultiplayerReplyMatch;
		matchData = newMatchData;
	}

	public static void SelectMob(FredMobData newMobData)
	{
		isDirty = true;
		gameMode = GameMode.Mob;
		mobData = newMobData;
	}

	/// <summary>
	/// The run under way is the tutorial, so a restart starts it again.
	/// </summary>
	public static void SelectTutorial()
	{
		startTutorial = true;
	}

	public static void SetStartTutorialFlag()
	{
		startTutorial = true;
	}

	public static void ResetStartTutorialFlag()
	{
		startTutorial = false;
	}

	public static void ResetDirty()
	{
		isDirty = false;
	}

	/// <summary>
	/// Forgets the mob; a mob selection falls back to a normal run.
	/// </summary>
	public static void ClearMob()
	{
		mobData = null;
		if (gameMode == GameMode.Mob)
		{
			gameMode = GameMode.Normal;
		}
	}

	/// <summary>
	/// Forgets the versus data, match and friend; a versus selection falls back to a normal run.
	/// </summary>
	public static void ClearVersus()
	{
		versusData = null;
		matchData = null;
		multiplayerSendMatchFriend = null;
		if (gameMode == GameMode.VersusSinglePlayer || gameMode == GameMode.VersusMultiplayerSendMatch || gameMode == GameMode.VersusMultiplayerReplyMatch)
		{
			gameMode = GameMode.Normal;
		}
	}
}
