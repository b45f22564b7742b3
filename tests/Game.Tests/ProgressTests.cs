/*
 * Stores the previous day's date and mission progress in PlayerPrefs, then creates a
 * MissionAchieveManager component and reads what it loaded. Setting the same date fields to
 * yesterday makes a second component reset that progress.
 */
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
		// With today's date stored, the saved coin count is kept and daily mission 8 stays
		// finished, which leaves 7 missions unfinished.
		Assert.Equal(7, today.NotFnishDailyMissions.Count);

		PlayerPrefs.SetInt("PreDayYear", yesterday.Year);
		PlayerPrefs.SetInt("PreDayMonth", yesterday.Month);
		PlayerPrefs.SetInt("PreDayDay", yesterday.Day);
		MissionAchieveManager nextDay = new GameObject("Missions").AddComponent<MissionAchieveManager>();
		Assert.Equal(0, MissionAchieveManager.GetCoins);
		// With yesterday's date stored, the coin count goes back to 0 and all 8 daily missions are
		// unfinished again.
		Assert.Equal(8, nextDay.NotFnishDailyMissions.Count);
	}
}
