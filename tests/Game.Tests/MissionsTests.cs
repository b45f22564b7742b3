/*
 * Plays the mission systems end to end: the three active run missions and how their stars raise
 * the level, the daily reward and sign-in, the daily-mission and achievement screens, the star
 * calendar, mob missions and raw mission events. StartRun and GoToTheResult chain the InGame scene
 * into the result screens, so each test starts where its check needs it. Shown reads a GUI text by
 * its scene path. Counters are mostly seeded directly in GameData, PlayerPrefs or manager statics
 * before a screen opens, since the screens read them when they show.
 */
using UnityEngine;
using Xunit;

public class MissionsTests : Scene
{
	private static string Shown(string path)
	{
		// GameObject.Find takes a slash path through the hierarchy. If the path is not there, Find
		// yields null and this call throws instead of answering an empty text.
		return GameObject.Find(path).GetComponent<GUI3DText>().Text;
	}

	/// <summary>
	/// Loads the InGame scene and skips its introduction: the run goes on.
	/// </summary>
	private static void StartRun()
	{
		Load("InGame");
		// Space is held for two frames to get past the introduction, then let go so that later
		// frames see no held key.
		Host.SetKey(KeyCode.Space, true);
		Host.Run(2);
		Host.SetKey(KeyCode.Space, false);
	}

	/// <summary>
	/// From a run to the screen after its end.
	/// </summary>
	private static void GoToTheResult()
	{
		StartRun();
		Go("GoResurrect");
		Go("GoResult");
	}

	[Fact]
	public void ARunCountsTheActiveMissionsOnTheHudAndACompletedOneEarnsAStar()
	{
		StartRun();
		// 600 frames let the first active mission reach its amount of 100. The second mission
		// counts skullies out of 200, and its count must match what the avatar has picked up so
		// far.
		Host.Run(600);
		Assert.Equal("100/100", Shown("GUI/Hud/Active1/Progress"));
		Assert.True(MissionsManager.Instance.GetActiveMission(0).completed);
		Assert.StartsWith(CharHelper.GetAvatar().flags.collectedCoins + "/200", Shown("GUI/Hud/Active2/Progress"));
		// The completed mission's star is the only XP earned, so CurrentXP goes from 0 to 1.
		Assert.Equal(1, LevelUpManager.Instance.CurrentXP);
	}

	[Fact]
	public void AMissionKeepsItsSlotAndStarUntilTheMissionCompleteScreenStoresThemOnceAndTheMissionsComeRound()
	{
		// All six missions done: the next iteration fills the slots again. Two stars saved: the
		// run's one star reaches level 1.
		GameData gameData = GameDataBase<GameData>.Instance;
		// With all six ids marked done, starting the run moves to iteration 1 and fills the slots
		// again.
		gameData.CompletedMissions.AddRange(new int[] { 1, 2, 3, 4, 5, 6 });
		// Two stars already banked plus this run's one make three. Three is what reaches level 1,
		// as the later checks expect.
		gameData.CurrentXP = 2;
		StartRun();
		Assert.Equal(1, gameData.MissionsIteration);
		Host.Run(600);
		PlayerAvatar player = CharHelper.GetAvatar();
		for (int life = 0; life < 2; life++)
		{
			// Each pass moves the avatar 40 units to its right and lets 300 frames run. After two
			// passes, one per life, the run is over and the result transition can follow.
			player.trans.position += player.trans.right * 40f;
			Host.Run(300);
		}
		Go("GoResult");
		Tap("NextButton");
		StartRun();
		// Counted at the load, the star is stored, and the level unlocked, by the next
		// mission-complete screen alone.
		Assert.Equal(1, LevelUpManager.Instance.CurrentLevel);
		Assert.Equal(0, gameData.Level);
		Assert.Equal(DifficultyType.Easy, DifficultyParameters.Instance.CurrentDifficulty);
		Assert.True(MissionsManager.Instance.GetActiveMission(0).completed);
		Go("GoResurrect");
		Go("GoResult");
		Tap("GoOnButton");
		Host.Run(120);
		Assert.Equal("LevelUnlock", State);
		Load("InGame");
		// After LevelUnlock has shown, a fresh load still reads level 1. The three stars are
		// spent, so XP is back to 0.
		Assert.Equal(1, LevelUpManager.Instance.CurrentLevel);
		Assert.Equal(0, LevelUpManager.Instance.CurrentXP);
	}

	[Fact]
	public void TheThirdMissionStarRaisesTheLevelThatUnlocksNormalAndTheChoiceNamesHardNext()
	{
		GameDataBase<GameData>.Instance.CurrentXP = 2;
		StartRun();
		Host.Run(600);
		Go("GoResurrect");
		Go("GoResult");
		Tap("GoOnButton");
		// Left by GoOnButton, the result screen banks the run's score and skullies (Achieve1 and 2)
		// as far as they went: this avatar, never stopped, goes on scoring.
		Assert.InRange(MissionAchieveManager.CJGetScoresAll, 1, CharHelper.GetAvatar().flags.score);
		Assert.InRange(MissionAchieveManager.CJGetCoinssAll, 1, CharHelper.GetAvatar().flags.collectedCoins);
		Host.Run(60);
		Assert.Equal("LevelUnlock", State);
		Go("GoNext");
		Tap("LevelSelectButton");
		Tap("HillsButton");
		// Normal is open at level 1, and the difficulty popup names level 2 for Hard. So tapping
		// Hard leaves the popup open, and only Normal starts the run.
		Assert.Equal("Reach this level to unlock Hard.", Shown("GUI/SelectDifficulty/Unlock"));
		Assert.Equal("2", Shown("GUI/SelectDifficulty/Level"));
		Tap("HardButton");
		Assert.Equal("SelectDifficulty", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("NormalButton");
		Host.Run(60);
		Assert.Equal(DifficultyType.Normal, DifficultyParameters.Instance.CurrentDifficulty);
	}

	[Fact]
	public void TheFirstStartOfADayPaysTheDailyRewardAndTheNextDayPaysMore()
	{
		// MinValue makes the last reward as old as it can be, so this is the first start of the
		// day.
		GameDataBase<GameData>.Instance.LastDailyReward = System.DateTime.MinValue;
		Load("MainMenu");
		Assert.Equal("DailyReward", GUI3DPopupManager.Instance.CurrentPopupName());
		Assert.Equal("+100", Shown("GUI/DailyReward/Earned"));
		GameData gameData = GameDataBase<GameData>.Instance;
		int cash = gameData.PlayerSoftCash;
		Tap("Ok");
		// A second load on the same day must pay nothing more.
		Load("MainMenu");
		Assert.Equal(cash, gameData.PlayerSoftCash);

		// Moving the last reward one day back counts as the next day. The reward grows from 100 to
		// 200, and the cash rises by that much at load.
		gameData.LastDailyReward = System.DateTime.Now.AddDays(-1);
		Load("MainMenu");
		Assert.Equal("+200", Shown("GUI/DailyReward/Earned"));
		Assert.Equal(cash + 200, gameData.PlayerSoftCash);
	}

	[Fact]
	public void AFinishedDailyMissionIsClaimedOnceAndASkipWithTooLittleCashIsRefused()
	{
		Load("MainMenu");
		// Written after the menu has loaded but before the screen opens, so the first daily
		// mission shows 100/100 and can be received.
		PlayerPrefs.SetInt("GetCoins", 100);
		Go("GoMissionSystem_New");
		Assert.Equal("100/100", Shown("GUI/MissionSystem_New/Mission_0/Progress"));
		Tap("GUI/MissionSystem_New/Mission_0/Button_receive");
		Assert.Equal(1, MissionAchieveManager.Instance.DailyMissionPoints);
		// Receiving pays one mission point, takes the receive button out of the hierarchy and sets
		// the coin counter back to 0.
		Assert.Null(GameObject.Find("GUI/MissionSystem_New/Mission_0/Button_receive"));
		Assert.Equal(0, MissionAchieveManager.GetCoins);

		int cash = GameDataBase<GameData>.Instance.PlayerSoftCash;
		// The default test cash is too little for a skip, so the cash stays the same and a popup
		// whose name ends in Warn opens.
		Tap("GUI/MissionSystem_New/Mission_1/Button_skip");
		Assert.Equal(cash, GameDataBase<GameData>.Instance.PlayerSoftCash);
		Assert.EndsWith("Warn", GUI3DPopupManager.Instance.CurrentPopupName());
	}

	[Fact]
	public void APaidSkipWithFourMissionsLeftShowsTheMissionAtItsNextLevel()
	{
		Load("MainMenu");
		for (int id = 1; id <= 6; id++)
		{
			// The keys are spelled as the game spells them. All six daily missions are marked
			// finished before the screen opens.
			PlayerPrefs.SetString("Daily_Mission" + id + "Fnished", "true");
		}
		GameDataBase<GameData>.Instance.PlayerSoftCash = 100000;
		Go("GoMissionSystem_New");
		string mission = MissionShowManager.Instance.missionAll[0].dataMission.Mission_Para;
		Tap("GUI/MissionSystem_New/Mission_0/Button_skip");
		Assert.True(GameDataBase<GameData>.Instance.PlayerSoftCash < 100000);
		// The check is made on the mission text read before the skip: after the paid skip,
		// GetMissionLevel gives level 1 for it.
		Assert.Equal(1, TranslatorText.GetMissionLevel(mission));
	}

	[Fact]
	public void MissionPointsBuySkulliesOnlyWhenThereAreEnough()
	{
		Load("MainMenu");
		// Ten points buy 10,000 skullies and bring the points down to 0. A second exchange with 0
		// points is then refused with StrengthWarn.
		MissionAchieveManager.Instance.DailyMissionPoints = 10;
		Go("GoMissionSystem_New");
		int cash = GameDataBase<GameData>.Instance.PlayerSoftCash;
		Tap("CoinExchange_Btn");
		Assert.Equal(cash + 10000, GameDataBase<GameData>.Instance.PlayerSoftCash);
		Assert.Equal("0", Shown("GUI/MissionSystem_New/Points"));
		Tap("CoinExchange_Btn");
		Assert.Equal(cash + 10000, GameDataBase<GameData>.Instance.PlayerSoftCash);
		Assert.Equal("StrengthWarn", GUI3DPopupManager.Instance.CurrentPopupName());
	}

	[Fact]
	public void AnAchievementShowsItsProgress()
	{
		Load("MainMenu");
		PlayerPrefs.SetInt("CJGetScoresAll", 2500);
		Go("GoAchievementSystem_New");
		Assert.Equal("2500 / 10000", Shown("GUI/AchievementSystem_New/Achieve1/Progress"));
	}

	[Fact]
	public void AFinishedStarMissionPaysItsStarsOnce()
	{
		GoToTheResult();
		Go("GoMissionMonthDay");
		Assert.Equal("MissionMonthDay", State);
		MissionMonthDayGUI day = GameObject.Find("GUI/MissionMonthDay/_Day/Day1").GetComponent<MissionMonthDayGUI>();
		day.Refresh("GetScores");
		// The baseline comes from the GetScores_0 pref after Refresh, and 30,000 on top of it
		// meets the day's goal. Init then redraws the day.
		MissionMonthDayManager.GetScores = PlayerPrefs.GetInt("GetScores_0") + 30000;
		day.Init();
		int stars = MissionMonthDayManager.MyStarNum;
		Tap("GUI/MissionMonthDay/_Day/Day1/Claim");
		// Claim is tapped twice, but the stars rise by one only.
		Tap("GUI/MissionMonthDay/_Day/Day1/Claim");
		Assert.Equal(stars + 1, MissionMonthDayManager.MyStarNum);
		// The same goal done again that day pays nothing more.
		MissionMonthDayManager.GetScores += 30000;
		day.Init();
		Tap("GUI/MissionMonthDay/_Day/Day1/Claim");
		Assert.Equal(stars + 1, MissionMonthDayManager.MyStarNum);
	}

	[Fact]
	public void AfterTheResultScreenTheIncentivesShowAHintBeforeTryAgain()
	{
		GoToTheResult();
		Go("GoNext");
		Assert.Equal("InfoPopup", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("Cancel");
		Assert.Equal("TryAgain", State);
	}

	[Fact]
	public void TheSignInPaysOnceADay()
	{
		PlayerPrefs.DeleteKey("SignInTimeLast");
		Load("MainMenu");
		Assert.Equal("LogIn_New", State);
		Go("Back");
		// More than one popup may be stacked after the sign-in screen. Each one is cancelled until
		// none is left, so that SignButton can be tapped.
		while (GUI3DPopupManager.Instance.CurrentPopup != null)
		{
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel);
		}
		int cash = GameDataBase<GameData>.Instance.PlayerSoftCash;
		Tap("SignButton");
		Assert.Equal("LogInReward", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("Ok");
		// The second tap after Ok must pay nothing, so the cash rises by 100 only once. Reloading
		// GameData then shows that the 100 was saved.
		Tap("SignButton");
		Assert.Equal(cash + 100, GameDataBase<GameData>.Instance.PlayerSoftCash);
		GameDataBase<GameData>.Instance.Load();
		Assert.Equal(cash + 100, GameDataBase<GameData>.Instance.PlayerSoftCash);
		// A stored day that is not today's day of year brings the sign-in screen back at the next
		// load.
		PlayerPrefs.SetInt("SignInTimeLast", System.DateTime.Now.DayOfYear + 1);
		Load("MainMenu");
		Assert.Equal("LogIn_New", State);
	}

	[Fact]
	public void TheLoginCalendarPaysItsDayOnTheFirstVisitOfADay()
	{
		Load("MainMenu");
		int cash = GameDataBase<GameData>.Instance.PlayerSoftCash;
		Go("GoLogin");
		// The first visit of the day pays 300 and counts one login. A second visit after reloading
		// the menu leaves the count at 1.
		Assert.Equal(cash + 300, GameDataBase<GameData>.Instance.PlayerSoftCash);
		Assert.Equal(1, PlayerPrefs.GetInt("LOGINCount"));
		Load("MainMenu");
		Go("GoLogin");
		Assert.Equal(1, PlayerPrefs.GetInt("LOGINCount"));
	}

	[Fact]
	public void TheMobButtonEndsInItsErrorPopup()
	{
		Load("MainMenu");
		Tap("MobButton");
		Assert.Equal("Error", GUI3DPopupManager.Instance.CurrentPopupName());
	}

	[Fact]
	public void AMobRunCountsItsOwnMissionOnTheHud()
	{
		// The mob is chosen before the scene loads. The run then opens a mob description that has
		// to be continued past.
		LevelStartPreferences.SelectMob(new FredMobData());
		StartRun();
		Tap("GUI/MobDescription/ContinueButton");
		Host.Run(300);
		Mission mission = MobMissionManager.Instance.CurrentMission;
		Assert.Equal("MobMissions", mission.transform.parent.name);
		Assert.True(mission.progress > 0);
		// The HUD shows the mob mission's progress out of 1000. The mission object sits under a
		// parent named MobMissions.
		Assert.Equal(mission.progress + "/1000", Shown("GUI/Hud/MobMission/Progress"));
	}

	[Fact]
	public void ATaggedMissionShowsItsTagInAPopup()
	{
		StartRun();
		Host.Run(60);
		Tap("GUI/Hud/Active3/Tag");
		Assert.Equal("TaggedMission", GUI3DPopupManager.Instance.CurrentPopupName());
		Assert.Equal("Press X to jump", Shown("GUI/TaggedMission/Text"));
	}

	[Fact]
	public void AMissionCountsOnlyItsOwnEventsAndCompletesOnceAtItsAmount()
	{
		StartRun();
		Mission skullies = MissionsManager.Instance.GetActiveMission(1);
		int completions = 0;
		MissionsManager.Instance.OnMissionCompleted += (mission, isSkip) => completions++;
		// Progress is zeroed so that the counts below start from a known value.
		skullies.progress = 0;
		// This mission does not count the combo event for 500, so only the plain 150 shows.
		MissionEventFactory.DispatchMissionSkulliesEvent(MissionSkulliesEvent.SKULLIES_COLLECTED_COMBO, 500, PickupLocationType.Floor);
		MissionEventFactory.DispatchMissionSkulliesEvent(MissionSkulliesEvent.SKULLIES_COLLECTED, 150, PickupLocationType.Floor);
		Assert.Equal(150, skullies.progress);
		// 150 plus the next 300 would pass the amount of 200. Progress stops at 200, and the
		// completion handler runs exactly once.
		MissionEventFactory.DispatchMissionSkulliesEvent(MissionSkulliesEvent.SKULLIES_COLLECTED, 150, PickupLocationType.Air);
		MissionEventFactory.DispatchMissionSkulliesEvent(MissionSkulliesEvent.SKULLIES_COLLECTED, 150, PickupLocationType.Floor);
		Assert.Equal(200, skullies.progress);
		Assert.Equal(1, completions);
	}
}
