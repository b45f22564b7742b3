using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Scene
{
	[Fact]
	public void SettingsAreSavedWhenTheScreenClosesMusicOffIsSilentAndResetsTakeTheCash()
	{
		Load("MainMenu");
		// Set to a known 500 before the reset, so the later check can see the reset take the cash
		// down to 0.
		GameDataBase<GameData>.Instance.PlayerSoftCash = 500;
		Go("GoSettings");
		Tap("GoreCheckbox");
		Tap("MusicCheckbox");
		Tap("QualityHigh");
		Tap("ResetSkulliesButton");
		Go("Back");
		// The default of 1 makes this check fail if Gore was never written. One tap on the
		// checkbox turns Gore off, and by the time Back has run, 0 is stored.
		Assert.Equal(0, PlayerPrefs.GetInt("Gore", 1));
		Assert.Equal((int)ConfigParams.Quality.HIGH, PlayerPrefs.GetInt("Quality", 0));
		Assert.Equal(0, GameDataBase<GameData>.Instance.PlayerSoftCash);
		// PlayNextMusic takes the segment by ref, starting from -1. With the music box unticked,
		// the volume it answers must be 0.
		int segment = -1;
		Assert.Equal(0f, SoundManager.Instance.PlayNextMusic("SoundListMenu", ref segment).Volume);
	}

	[Fact]
	public void AQuitOnTheSettingsScreenKeepsItsChanges()
	{
		Load("MainMenu");
		Go("GoSettings");
		Tap("GoreCheckbox");
		Host.Quit();
		// The path is set to its own value between the quit and the read. The check after it
		// expects the Gore change to have outlived the quit.
		Host.PrefsPath = Host.PrefsPath;
		Assert.Equal(0, PlayerPrefs.GetInt("Gore", 1));
	}

	[Fact]
	public void AfterAResetProgressTheMusicIsAsItsBoxShows()
	{
		Load("MainMenu");
		Go("GoSettings");
		Tap("MusicCheckbox");
		Tap("ResetProgressButton");
		Assert.False(GameObject.Find("MusicCheckbox").GetComponent<GUI3DCheckbox>().Checked);
		int segment = -1;
		Assert.Equal(0f, SoundManager.Instance.PlayNextMusic("SoundListMenu", ref segment).Volume);
	}

	[Fact]
	public void TheMainMenusCloudSyncEndsInItsErrorAndTheLocalSaveGoesOn()
	{
		Load("MainMenu");
		GameDataBase<GameData>.Instance.PlayerSoftCash = 321;
		// Null means the event never fired. Assert.False fails on null as well as on true, so the
		// check needs the sync to report, and to report failure.
		bool? synced = null;
		GD_SyncManager.Instance.SyncEvent += res => synced = res;
		// Sends the pause message by name, with false for not paused, as the engine does when the
		// game resumes.
		GD_SyncManager.Instance.SendMessage("OnApplicationPause", false);
		Assert.False(synced);
		Assert.Equal(321, GameDataBase<GameData>.Instance.PlayerSoftCash);
	}

	[Fact]
	public void LeaderboardsOfflineShowTheErrorAndTheRankingPagesThroughItsButtons()
	{
		Load("MainMenu");
		Tap("LeaderboardsButton");
		Assert.Equal("Error", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("Yes");
		Tap("RankingButton");
		Assert.Equal("Leaderboard", State);
		LeaderboardGUI leaderboard = LeaderboardGUI.Instance;
		// Page indices start at 0, so one tap on the next-page button lands on page 1 of the 4.
		Assert.Equal(4, leaderboard.pageSlider.PagesCount);
		Assert.False(leaderboard.retryButton.IsVisible());
		Tap("NextPageButton");
		Assert.Equal(1, leaderboard.pageSlider.CurrentPage);

		// The pictures, which cannot be had, are tried a few times and then dropped.
		Host.Run(1200, 0.1f);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Host.Run(300, 0.1f);
		Console.SetOut(console);
		Assert.DoesNotContain("ERROR LOADING IMAGE", log.ToString());
	}

	[Fact]
	public void SignInFromTheSettingsFailsCleanlyAndItsBoxesAreSavedOff()
	{
		Load("MainMenu");
		Go("GoSettings");
		Tap("LoginSocialCheckbox");
		Assert.Equal("Error", GUI3DPopupManager.Instance.CurrentPopupName());
		Assert.False(GameObject.Find("LoginSocialCheckbox").GetComponent<GUI3DCheckbox>().Checked);
		Tap("Yes");
		Tap("ICloudCheckbox");
		Assert.False(GameObject.Find("ICloudCheckbox").GetComponent<GUI3DCheckbox>().Checked);
		Go("Back");
		Assert.Equal("MainMenu", State);
		Assert.Equal(0, PlayerPrefs.GetInt("UseCloud", 1));
	}

	[Fact]
	public void HelpShowsAboutAndTheCreditsSceneLeadsBackToTheMainMenu()
	{
		Load("MainMenu");
		Tap("HelpButton");
		Assert.Equal("About", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("Yes");
		Tap("LoadCreditsButton");
		Host.Run(60);
		Assert.Equal("Credits", Application.loadedLevelName);
		Tap("BackButton");
		Host.Run(60);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("MainMenu", State);
	}

	[Fact]
	public void TheRateUsIncentiveShowsItsPopupAndCancelRecordsTheQuestion()
	{
		PlayerPrefs.SetInt("PlaysCount", 5);
		PlayerPrefs.SetInt("SessionsCount", 1);
		PlayerPrefs.SetString("InstallDateTime", System.DateTime.Now.AddDays(-2).Ticks.ToString());
		// The settings are loaded again after the prefs are written. That way the plays, the
		// sessions and the two-day-old install date all count when the main menu opens.
		ConfigParams.Instance.LoadSettings();
		Load("MainMenu");
		Assert.Equal("RateUs", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("Cancel");
		Assert.True(ConfigParams.Instance.rateAsked);
		Assert.Equal("MainMenu", State);
	}
}
