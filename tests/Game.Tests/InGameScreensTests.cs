/*
 * Drives the InGame scene frame by frame through the Scene base's Load and Tap and the Host's keys
 * and frame runs, then reads the GUI transition State, Time.timeScale, Hud texts and game
 * singletons. Most tests start with StartRun, which opens the main track past the introduction.
 * Each check follows a Host.Run, because the game reacts to an input only as frames are stepped.
 * HudText reads the GUI3DText of a named object, so the Hud checks depend on those object names.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The InGame scene's screens as the start builds them: pause and resume, the Hud's figures,
/// level-up, the mystery box, the tutorial, hints and the weather banner.
/// </summary>
public class InGameScreensTests : Scene
{
	// A run on the main track: the InGame scene with the introduction skipped.
	private static void StartRun()
	{
		// Marks the tutorial as done before the scene loads, so the run starts on the main track
		// rather than on the tutorial.
		PlayerPrefs.SetString("HasFnishedTutorial", "Has");
		Load("InGame");
		// Two frames of Space skip the introduction. The 120 frames after that let the run get
		// under way before anything is checked.
		Press(KeyCode.Space, 2);
		Host.Run(120);
	}

	private static void Press(KeyCode key, int frames)
	{
		Host.SetKey(key, true);
		Host.Run(frames);
		Host.SetKey(key, false);
		Host.Run(1);
	}

	private static string HudText(string name)
	{
		return GameObject.Find(name).GetComponent<GUI3DText>().Text;
	}

	[Fact]
	public void ThePauseButtonStopsTimeAndResumeGoesOnAfterTheCountdown()
	{
		StartRun();
		Tap("PauseButton");
		Assert.Equal("InGameMenu", State);
		// Pausing switches the GUI state and also freezes scaled time.
		Assert.Equal(0f, Time.timeScale);
		Tap("ResumeButton");
		Assert.Equal("Hud", State);
		Assert.True(ResumeCountDownGUI.Instance.IsCounting());
		// Resume first runs a countdown while time stays frozen. The 180 frames, three seconds at
		// 60 a second, let it end before play goes on.
		Assert.Equal(0f, Time.timeScale);
		Host.Run(180);
		Assert.False(PauseManager.Pause);
		Assert.Equal(1f, Time.timeScale);

		// Restart, once asked: a new run at the game's speed.
		Tap("PauseButton");
		Tap("RestartButton");
		// Restart asks for confirmation first, and only the Yes tap starts the new run.
		Tap("Yes");
		Host.Run(60);
		Assert.Equal("Hud", State);
		Assert.Equal(1f, Time.timeScale);
		// A travelled distance above zero shows that the new run is moving.
		Assert.True(CharHelper.GetAvatar().flags.travelledDistance > 0f);
	}

	[Fact]
	public void TheTimedRewardGoesOnAfterAResume()
	{
		StartRun();
		Tap("PauseButton");
		Tap("ResumeButton");
		// The reward timer text is read right after the resume and again 300 frames later. A
		// changed text shows that the timer runs again after the pause.
		string shown = HudText("RewardTime");
		Host.Run(300);
		Assert.NotEqual(shown, HudText("RewardTime"));
	}

	[Fact]
	public void TheHudShowsTheRunsFigures()
	{
		StartRun();
		// 550 frames is about nine seconds, enough time for the Hud to refresh its figures.
		Host.Run(550);
		PlayerAvatar avatar = CharHelper.GetAvatar();
		Assert.True(avatar.flags.travelledDistance > 0f);
		// The meters are shown at most 20 times a second.
		Assert.InRange(int.Parse(HudText("Meters")), (int)avatar.flags.travelledDistance - 5, (int)avatar.flags.travelledDistance);
		// The score text must equal the score written as a plain integer.
		Assert.Equal(avatar.score.Score.ToString(), HudText("ScoreText"));
		// The reward warning appears in the scene as a clone once the run is under way.
		Assert.NotNull(GameObject.Find("RewardWarn(Clone)"));
	}

	[Fact]
	public void TheTimedRewardStopsWhenTheRunEnds()
	{
		StartRun();
		// Movement is stopped first so that no coin is picked up by riding. Any change in
		// collected coins over the 1200 frames below could then come only from the timed reward.
		CharHelper.GetAvatar().physics.CanMove = false;
		GameLogic.Instance.EndGame();
		int coins = CharHelper.GetAvatar().flags.collectedCoins;
		Host.Run(1200);
		Assert.Equal(coins, CharHelper.GetAvatar().flags.collectedCoins);
	}

	[Fact]
	public void ACollectedMysteryBoxOpensAndPaysItsPrize()
	{
		StartRun();
		RewardsManager rewards = MonoBehaviorSingleton<RewardsManager>.Instance;
		// The prize list is cut down to its second entry alone, so the box's prize is known. The
		// asserts expect it to pay 5 hard cash and to be shown as 5 bucks.
		rewards.MysteryBoxRewards = new RewardsManager.Reward[] { rewards.MysteryBoxRewards[1] };
		int bucks = GameDataBase<GameData>.Instance.PlayerHardCash;
		// One collected box is enough for the end of the run to open the mystery box screen.
		CharHelper.GetAvatarFlags().collectedMysteryBoxes = 1;
		MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
		Host.Run(60);
		Assert.Equal("MysteryBox", State);
		Tap("TapToContinue");
		// 180 frames let the box finish opening before the paid cash is checked.
		Host.Run(180);
		Assert.Equal(bucks + 5, GameDataBase<GameData>.Instance.PlayerHardCash);
		Assert.Equal("5 bucks", HudText("RewardName"));
		Tap("TapToContinue");
		Host.Run(60);
		Assert.Equal("ResultScreen", State);
	}

	[Fact]
	public void AWeatherStartsAfterTheSceneGapAndShowsItsBanner()
	{
		StartRun();
		WeatherManager weathers = MonoBehaviorSingleton<WeatherManager>.Instance;
		Assert.Null(weathers.ActiveWeather);
		// The first weather is scheduled 10 to 40 seconds in. Setting it to 1 brings it inside the
		// 120 frames run next.
		Assert.InRange(weathers.nextWeatherTime, 10f, 40f);
		weathers.nextWeatherTime = 1f;
		Host.Run(120);
		Weather weather = weathers.ActiveWeather;
		Assert.NotNull(weather);
		// The banner shows the level counted from one, so a Level of 0 is written as Level 1.
		Assert.Equal("Level " + (weather.Level + 1), HudText("WeatherLevel"));
		Assert.EndsWith("is coming!", HudText("WeatherDescription"));
		// The avatar is killed before each weather is started and stopped by hand. The pass
		// counters must stay at zero, so stopping a weather on a dead run credits no weather pass.
		CharHelper.GetAvatar().Kill(0);
		foreach (Weather each in Object.FindObjectsOfType(typeof(Weather)))
		{
			each.StartWeather(weathers, 1);
			each.StopWeather();
		}
		Assert.Equal(0, MissionAchieveManager.CJPassMeteorShowerNo + MissionAchieveManager.CJPassLightningStorm + MissionAchieveManager.CJPassBlizzard);
	}

	[Fact]
	public void TheTryAgainScreenShowsAHintFromTheTable()
	{
		StartRun();
		MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
		Host.Run(60);
		// After a run ended with no resurrect, NextButton leads from the result screen to the
		// TryAgain screen.
		Tap("NextButton");
		Host.Run(60);
		Assert.Equal("TryAgain", State);
		// A new player's level picks among the table's first-level hints.
		Assert.Contains(HudText("Hint"), new[] { HintsManager.Instance.GetHintById(0).Text, HintsManager.Instance.GetHintById(1).Text });
		// The hint's icon must have a skin set, not None.
		Assert.NotEqual(GUI3DSkinType.None, GameObject.Find("HintIcon").GetComponent<GUI3DObject>().Skin);
	}

	[Fact]
	public void TheTutorialPlaysItsStepsEndsAndTheNextRunHasNoIntroduction()
	{
		// The start flag, which the Scene constructor resets for each test, makes this load open
		// the introduction and then the tutorial.
		LevelStartPreferences.SetStartTutorialFlag();
		Load("InGame");
		Assert.Equal("IntroHud", State);
		Press(KeyCode.Space, 2);
		Host.Run(120);
		Assert.Equal("TutorialHud", State);
		// Texts go on with a tap, then each step's task: jumps, skullies, a brake.
		for (int i = 0; i < 200 && !TutorialTrackGenerator.Instance.TutorialFinished; i++)
		{
			// Each pass holds one key for 40 frames. Space is pressed while the game is paused on
			// a text; otherwise Z is pressed on every third pass and X on the others. The cap of
			// 200 passes ends the loop if the tutorial never finishes, and the assert below then
			// fails.
			Press(PauseManager.Pause ? KeyCode.Space : i % 3 == 0 ? KeyCode.Z : KeyCode.X, 40);
		}
		Assert.True(TutorialTrackGenerator.Instance.TutorialFinished);
		Host.Run(60);
		Assert.Equal("Hud", State);
		// A second load with no start flag set must skip both the introduction and the tutorial.
		Load("InGame");
		Assert.Equal("Hud", State);
		Assert.False(MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive);
	}

	[Fact]
	public void ARisenLevelPaysItsRewardAndShowsTheLevelUpScreen()
	{
		StartRun();
		GameData data = GameDataBase<GameData>.Instance;
		// With 1500 experience at the start, the asserts expect level 2 once the run ends.
		data.PlayerExp = 1500;
		MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
		Host.Run(30);
		// Cash is read 30 frames after the end, before the level reward is paid. The reward of
		// 1000 must arrive during the next 120 frames.
		int cash = data.PlayerSoftCash;
		Host.Run(120);
		Assert.Equal("LevelUpReward1", GUI3DPopupManager.Instance.CurrentPopupName());
		Assert.Equal(2, data.PlayerLevel);
		Assert.Equal(cash + 1000, data.PlayerSoftCash);
		Tap("Ok");
		Host.Run(60);
		Assert.Equal("LevelUp", State);
	}
}
