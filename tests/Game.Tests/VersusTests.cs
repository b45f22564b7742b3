/*
 * Races single-player level races in the Versus scene against recorded ghosts, and checks the map,
 * the countdown, results, track building and scoring. StartRace loads MainMenu to take the map's
 * race data, sets the level, loads Versus, skips any introduction and moves the end line to 150 m.
 * RunToTheEnd then steps until the race is finished or a minute has passed. Some tests move the
 * end line further so the race lasts while they look for items.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VersusTests : Scene
{
	/// <summary>
	/// A level race as the map starts it: the map's race data (its two ghosts), the level, the
	/// Versus scene; the race's end line brought near so that it ends soon.
	/// </summary>
	private static PlayerAvatar StartRace(int level, bool tutorialFinished)
	{
		// When this key is left unset, the race runs as if the tutorial were not done, which one
		// test relies on for level one.
		if (tutorialFinished)
		{
			PlayerPrefs.SetString("HasFnishedTutorial", "Has");
		}
		Load("MainMenu");
		LevelStartPreferences.SelectVersusSinglerPlayer(VersuslevelSelect.CurrentVersusData_);
		LevelStartPreferences.CurrentLevelSelect = level;
		Load("Versus");
		SkipIntroduction();
		// An end line at 150 m ends the race soon. Later tests may move it further.
		VersusTrackGenerator.Instance.endFlagPosition = 150f;
		return CharHelper.GetAvatar();
	}

	/// <summary>
	/// The first runs open on the introduction; a swipe skips it, as in the start.
	/// </summary>
	private static void SkipIntroduction()
	{
		// Only the first runs open on IntroHud. Otherwise nothing is pressed.
		if (State == "IntroHud")
		{
			Host.SetKey(KeyCode.Space, true);
			Host.Step();
			Host.SetKey(KeyCode.Space, false);
			Host.Run(30);
		}
	}

	private static void RunToTheEnd()
	{
		// Checks once a second, at most 60 times, then runs 30 more frames so the finish can
		// settle.
		for (int i = 0; i < 60 && !VersusManager.Instance.CurrentVersusFinished; i++)
		{
			Host.Run(60);
		}
		Host.Run(30);
	}

	[Fact]
	public void TheMapOpensLevelOneAndRefusesALockedLevel()
	{
		Load("MainMenu");
		Tap("ChallengeMode");
		Assert.Equal("SelectLevel_Map", State);
		Tap("Level2");
		Host.Run(60);
		// Level2 is locked for a new player, so tapping it leaves the map as it was.
		Assert.Equal("SelectLevel_Map", State);
		Tap("Level1");
		Host.Run(60);
		Assert.Equal("SelectLevelTarget", State);
		Assert.Equal(1, LevelStartPreferences.CurrentLevelSelect);
		// Level1 opens its target screen and sets level 1 and the single-player mode.
		Assert.Equal(GameMode.VersusSinglePlayer, LevelStartPreferences.GameMode);
	}

	[Fact]
	public void TheCountdownHoldsThePlayerAndTheGhostsUntilGreen()
	{
		PlayerAvatar player = StartRace(1, true);
		Host.Run(180);
		Assert.Equal(ActionCode.WAITING_VERSUS_START, player.avatarStateMachine.GetCurrentState());
		// Three seconds in, the player and the first ghost are both still waiting for the start.
		Assert.Equal(ActionCode.WAITING_VERSUS_START, GhostManager.Instance.GetGhosts()[0].avatarStateMachine.GetCurrentState());
		Host.Run(120);
		// Two seconds later the player slides and race time is counting.
		Assert.Equal(ActionCode.SLIDING, player.avatarStateMachine.GetCurrentState());
		Assert.True(GameLogic.RaceTime > 0f);
	}

	[Fact]
	public void GhostsRideTheTrackAndBeatABrakingPlayer()
	{
		float exp = GameDataBase<GameData>.Instance.PlayerExp;
		StartRace(1, true);
		// Z is held through the whole race, which makes the player last.
		Host.SetKey(KeyCode.Z, true);
		RunToTheEnd();
		Host.SetKey(KeyCode.Z, false);
		List<GhostAvatar> ghosts = GhostManager.Instance.GetGhosts();
		Assert.Equal(2, ghosts.Count);
		Assert.True(ghosts[0].flags.versusEndHit);
		Assert.False(VersusManager.Instance.GetEndRacePosition(0).isPlayer);
		// Place 0 is a ghost and place 2, the third of three, is the player.
		Assert.True(VersusManager.Instance.GetEndRacePosition(2).isPlayer);
		Host.Run(600);
		Assert.False(VersusManager.Instance.IsVictory);
		// Experience still rises after a lost race.
		Assert.True(GameDataBase<GameData>.Instance.PlayerExp > exp);
	}

	[Fact]
	public void ARecordedRunReplaysOnTheSameTrack()
	{
		PlayerAvatar player = StartRace(1, true);
		RunToTheEnd();
		GhostRecordedPosition[] run = GhostRecorder.Instance.RecordedPositions.ToArray();
		GhostRecordedPosition end = run[run.Length - 1];
		Assert.True((end.animationFlags & GhostRecorderAnimationFlags.EndRaceHit) != 0);
		// The recorded time is in seconds and is compared at 2 decimals with the end-hit time in
		// milliseconds: 12345 ms matches 12.345.
		Assert.Equal(player.flags.versusEndHitRaceTimeMs / 1000f, end.time, 2);

		StartRace(1, true);
		// A second race of the same level gets a ghost built from that recording.
		GhostAvatar ghost = GhostAvatar.Create(GhostManager.Instance.ghostPrefab, new GhostAvatarDescription(), run, CharHelper.GetAvatar().trans);
		GhostManager.Instance.GetGhosts().Add(ghost);
		Host.Run(420);
		float distance = ghost.ghostRecordingPlayer.travelledDistanceAbsolute;
		// After seven seconds, the ghost must be 20 to 149 m along and within 5 m of the player,
		// who rides the same way without input.
		Assert.InRange(distance, 20f, 149f);
		Assert.InRange(Vector3.Distance(ghost.trans.position, CharHelper.GetAvatar().trans.position), 0f, 5f);
		RunToTheEnd();
		// The ghost must finish within 50 ms of the recorded time.
		Assert.InRange(ghost.flags.versusEndHitRaceTimeMs - end.time * 1000f, -50f, 50f);
	}

	[Fact]
	public void TheTrackIsLaidFromItsSeedAndEndsAtTheLevelsLength()
	{
		StartRace(2, true);
		TrackManager.Instance.Reset();
		// After a reset, the level-2 track ends at 1700 m, in place of the 150 m that StartRace
		// set, and chunk 1 is VersusStart.
		Assert.Equal(1700f, VersusTrackGenerator.Instance.EndFlagPosition);
		Assert.Equal("VersusStart", TrackManager.Instance.CurrentPath.GetChunkBehavior(1).chunk.segment.id);
		string laid = Laid();
		TrackManager.Instance.Reset();
		// Chunks 2 to 5 must come out the same after a second reset.
		Assert.Equal(laid, Laid());
	}

	private static string Laid()
	{
		string ids = string.Empty;
		for (int id = 2; id < 6; id++)
		{
			// The ids are joined with a trailing space and compared as one string.
			ids += TrackManager.Instance.CurrentPath.GetChunkBehavior(id).chunk.segment.id + " ";
		}
		return ids;
	}

	[Fact]
	public void LevelOneBeforeTheTutorialEndsAtItsEndLineAndItsStarsOpenLevelTwo()
	{
		PlayerAvatar player = StartRace(1, false);
		Host.Run(120);
		// The tutorial is not done. The 100 skullies and 2000 points set mid-race are expected to
		// earn two stars on level 1 and to open level 2.
		player.flags.collectedCoins = 100;
		player.score.Score = 2000;
		RunToTheEnd();
		Assert.True(player.flags.versusEndHit);
		Assert.Equal(2, PlayerPrefs.GetInt("Level1GetedStar", 0));
		Assert.Equal(2, LevelsDataManager.Instance.BlockMaxLevel);
	}

	[Fact]
	public void ALevelRaceShowsItsResultRaisesTheLevelAndLeadsBackToTheMap()
	{
		GameData data = GameDataBase<GameData>.Instance;
		// With 900 experience before the race, the race's gain is expected to take the player to
		// level 2.
		data.PlayerExp = 900;
		PlayerAvatar player = StartRace(1, true);
		Host.Run(120);
		player.score.Score = 2000;
		RunToTheEnd();
		// Cash is read when the result screen shows, before the level reward of 1000 is paid.
		int cash = data.PlayerSoftCash;
		Assert.Equal("VersusResultScreen", State);
		Host.Run(600);
		Assert.Equal("LevelUpReward1", GUI3DPopupManager.Instance.CurrentPopupName());
		Assert.Equal(2, data.PlayerLevel);
		Assert.Equal(cash + 1000, data.PlayerSoftCash);
		Tap("Ok");
		Tap("Continue");
		Assert.Equal("VersusResultScreen_Special", State);
		Host.Run(300);
		// After five seconds, the special result screen's score must no longer read 0.
		Assert.NotEqual("0", GameObject.Find("GUI/VersusResultScreen_Special/Score/Num").GetComponent<GUI3DText>().Text);
		Tap("Continue");
		Assert.Equal("SelectLevelTarget", State);
		Tap("TargetBackButton");
		Assert.Equal("SelectLevel_Map", State);
	}

	/// <summary>
	/// Rides on until an item that matches is on the track.
	/// </summary>
	private static Item FindOnTrack(System.Predicate<Item> match)
	{
		Item found = null;
		for (int i = 0; i < 20 && found == null; i++)
		{
			Host.Run(60);
			foreach (Item item in Object.FindObjectsOfType(typeof(Item)))
			{
				// An active match replaces the item found so far, and a non-match keeps it. The
				// search stops after the first pass that finds one, or after 20 seconds with null.
				found = match(item) && item.gameObject.activeSelf ? item : found;
			}
		}
		return found;
	}

	[Fact]
	public void TheRacesItemsAndDistanceScoreAtTheLevelsMultiplier()
	{
		// Level 10's Difficulty is 2: a race scores at it, whatever the adrenaline.
		PlayerAvatar player = StartRace(10, true);
		// With the end moved to 2500 m, the race lasts while the search rides on.
		VersusTrackGenerator.Instance.endFlagPosition = 2500f;
		Item fruit = FindOnTrack(item => item.itemType == ItemType.Fruit);
		int score = player.score.Score;
		fruit.HitByAvatar(player, null);
		// At level 10 the fruit's points count twice.
		Assert.Equal(score + 2 * fruit.points, player.score.Score);
		score = player.score.Score;
		player.score.OnIncreaseTravelledDistance(1f / player.score.MetersValueFrozenLane);
		// A distance step of 1 over MetersValueFrozenLane must add 3 or 4 points.
		Assert.InRange(player.score.Score - score, 3, 4);
	}

	[Fact]
	public void APenguinHitInARaceScoresAndStartsTheHudsStreak()
	{
		PlayerAvatar player = StartRace(1, true);
		VersusTrackGenerator.Instance.endFlagPosition = 1600f;
		// With the end line at 1600 m and five seconds ridden, penguins have time to appear.
		Host.Run(300);
		Item penguin = FindOnTrack(item => item.itemId == "penguin");
		int score = player.score.Score;
		penguin.HitByAvatar(player, null);
		Assert.True(player.score.Score >= score + player.score.KillPenguinValue);
		// A direct hit must score at least KillPenguinValue and start the Hud's streak at 1.
		Assert.Equal(1, BonusShowManager.Instance.GetLianNum);
	}

	[Fact]
	public void FriendMatchesEndInTheErrorPopup()
	{
		Load("MainMenu");
		Tap("VersusButton");
		Assert.Equal("Versus", State);
		Tap("ComingSoonButton");
		// The coming-soon friend match ends in the Error popup.
		Assert.Equal("Error", GUI3DPopupManager.Instance.CurrentPopupName());
	}

	[Fact]
	public void TheDifficultyChoiceSetsTheNextRun()
	{
		Load("InGame");
		SkipIntroduction();
		Go("GoResult");
		Go("GoTryAgain");
		Tap("LevelSelectButton");
		Assert.Equal("SelectLevel", State);
		Tap("CavesButton");
		Assert.Equal("SelectDifficulty", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("NormalButton");
		// The Normal tap leaves the difficulty popup open.
		Assert.Equal("SelectDifficulty", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("EasyButton");
		Host.Run(60);
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.Equal(LocationType.IcyCaves, LevelStartPreferences.Location);
		// Easy loads InGame with IcyCaves at easy difficulty.
		Assert.Equal(DifficultyType.Easy, DifficultyParameters.Instance.CurrentDifficulty);
	}
}
