using UnityEngine;
using Xunit;

public class MissionsTests : Scene
{
	private static string Shown(string path)
	{
		return GameObject.Find(path).GetComponent<GUI3DText>().Text;
	}

	[Fact]
	public void ARunCountsTheActiveMissionsOnTheHudAndACompletedOneEarnsAStar()
	{
		Load("InGame");
		Host.SetKey(KeyCode.Space, true);
		Host.Run(2);
		Host.SetKey(KeyCode.Space, false);
		Host.Run(600);
		Assert.Equal("100/100", Shown("GUI/Hud/Active1/Progress"));
		Assert.True(MissionsManager.Instance.GetActiveMission(0).completed);
		Assert.StartsWith(CharHelper.GetAvatar().flags.collectedCoins + "/200", Shown("GUI/Hud/Active2/Progress"));
		Assert.Equal(1, LevelUpManager.Instance.CurrentXP);
	}

	[Fact]
	public void TheFirstStartOfADayPaysTheDailyRewardAndTheNextDayPaysMore()
	{
		GameDataBase<GameData>.Instance.LastDailyReward = System.DateTime.MinValue;
		Load("MainMenu");
		Assert.Equal("DailyReward", GUI3DPopupManager.Instance.CurrentPopupName());
		Assert.Equal("+100", Shown("GUI/DailyReward/Earned"));
		GameData gameData = GameDataBase<GameData>.Instance;
		int cash = gameData.PlayerSoftCash;
		Tap("Ok");
		Load("MainMenu");
		Assert.Equal(cash, gameData.PlayerSoftCash);

		gameData.LastDailyReward = System.DateTime.Now.AddDays(-1);
		Load("MainMenu");
		Assert.Equal("+200", Shown("GUI/DailyReward/Earned"));
		Assert.Equal(cash + 200, gameData.PlayerSoftCash);
	}

	[Fact]
	public void AFinishedDailyMissionIsClaimedOnceAndASkipWithTooLittleCashIsRefused()
	{
		Load("MainMenu");
		PlayerPrefs.SetInt("GetCoins", 100);
		Go("GoMissionSystem_New");
		Assert.Equal("100/100", Shown("GUI/MissionSystem_New/Mission_0/Progress"));
		Tap("GUI/MissionSystem_New/Mission_0/Button_receive");
		Assert.Equal(1, MissionAchieveManager.Instance.DailyMissionPoints);
		Assert.Null(GameObject.Find("GUI/MissionSystem_New/Mission_0/Button_receive"));
		Assert.Equal(0, MissionAchieveManager.GetCoins);

		int cash = GameDataBase<GameData>.Instance.PlayerSoftCash;
		Tap("GUI/MissionSystem_New/Mission_1/Button_skip");
		Assert.Equal(cash, GameDataBase<GameData>.Instance.PlayerSoftCash);
		Assert.EndsWith("Warn", GUI3DPopupManager.Instance.CurrentPopupName());
	}

	[Fact]
	public void MissionPointsBuySkulliesOnlyWhenThereAreEnough()
	{
		Load("MainMenu");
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
}
