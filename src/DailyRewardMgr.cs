using System;
using UnityEngine;

/// <summary>
/// The reward for coming back each day: the first start of a day pays skullies, more for each day
/// in a row (up to MAX_DAYS, then it stays there); a day missed starts the row again. The day and
/// the row are kept in GameData (LastDailyReward, ConsecutiveDays). The "DailyReward" popup gets
/// this manager as its parameter.
/// </summary>
public class DailyRewardMgr
{
	public const int MAX_DAYS = 5;

	/// <summary>
	/// Skullies paid on the first, second, ... day in a row.
	/// </summary>
	private static readonly int[] REWARD_PER_DAY = new int[] { 100, 200, 300, 400, 500 };

	private int consecutiveDays;

	private int moneyEarned;

	public int ConsecutiveDays
	{
		get { return consecutiveDays; }
	}

	public int MoneyEarned
	{
		get { return moneyEarned; }
	}

	/// <summary>
	/// Pays today's reward and shows it, once a day; later calls on the same day do nothing.
	/// </summary>
	public void InitDailyReward()
	{
		GameData gameData = GameDataBase<GameData>.Instance;
		DateTime today = DateTime.Now.Date;
		DateTime last = gameData.LastDailyReward.Date;
		consecutiveDays = gameData.ConsecutiveDays;
		moneyEarned = 0;
		if (last >= today)
		{
			return;
		}

		if (last == today.AddDays(-1))
		{
			consecutiveDays = Mathf.Min(consecutiveDays + 1, MAX_DAYS);
		}
		else
		{
			consecutiveDays = 1;
		}
		moneyEarned = REWARD_PER_DAY[consecutiveDays - 1];

		gameData.ConsecutiveDays = consecutiveDays;
		gameData.LastDailyReward = DateTime.Now;
		gameData.PlayerSoftCash += moneyEarned;
		gameData.Save();

		GUI3DPopupManager.Instance.ShowPopup("DailyReward", new object[] { this });
	}
}
