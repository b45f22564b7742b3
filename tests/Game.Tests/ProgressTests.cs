using System;
using UnityEngine;
using Xunit;

public class ProgressTests : Scene
{
	[Fact]
	public void DailyMissionsLoadAndResetWhenTheDayChanges()
	{
		DateTime yesterday = DateTime.Now.AddDays(-1);
		PlayerPrefs.SetString("PreDay", "Has");
		PlayerPrefs.SetInt("PreDayYear", DateTime.Now.Year);
		PlayerPrefs.SetInt("PreDayMonth", DateTime.Now.Month);
		PlayerPrefs.SetInt("PreDayDay", DateTime.Now.Day);
		PlayerPrefs.SetInt("GetCoins", 500);
		PlayerPrefs.SetString("Daily_Mission8Fnished", "true");
		MissionAchieveManager today = new GameObject("Missions").AddComponent<MissionAchieveManager>();
		Assert.Equal(500, MissionAchieveManager.GetCoins);
		Assert.Equal(7, today.NotFnishDailyMissions.Count);

		PlayerPrefs.SetInt("PreDayYear", yesterday.Year);
		PlayerPrefs.SetInt("PreDayMonth", yesterday.Month);
		PlayerPrefs.SetInt("PreDayDay", yesterday.Day);
		MissionAchieveManager nextDay = new GameObject("Missions").AddComponent<MissionAchieveManager>();
		Assert.Equal(0, MissionAchieveManager.GetCoins);
		Assert.Equal(8, nextDay.NotFnishDailyMissions.Count);
	}

	[Fact]
	public void TheLevelTableOfTheSettingsLocaleIsLoaded()
	{
		ConfigParams.Instance.LoadSettings();
		LevelDataInfo level = LevelsDataManager.Instance.GetLevelDataById(LevelsDataManager.MaxLevel);
		Assert.Equal(LevelsDataManager.MaxLevel, level.Id);
	}

	[Fact]
	public void TheChosenLevelIsTheModeTheGameStartsIn()
	{
		LevelStartPreferences.SelectVersusSinglerPlayer(new VersusData());
		GameObject run = new GameObject("Game");
		run.AddComponent<GameModeManager>();
		Assert.Equal(GameMode.VersusSinglePlayer, GameModeManager.GetMode());
		Assert.False(GameModeManager.AllowReaper());
		UnityEngine.Object.DestroyImmediate(run);

		LevelStartPreferences.SelectLocation(LocationType.FrozenLane, DifficultyType.Hard);
		new GameObject("Game").AddComponent<GameModeManager>();
		Assert.Equal(GameMode.Normal, GameModeManager.GetMode());
		Assert.True(GameModeManager.AllowReaper());
	}
}
