using System;

/// <summary>
/// The mobs the player completed (kept in GameData.CompletedMobs, with their end as Unix seconds)
/// and the last mob the player was shown. A completed mob's prize is given once the mob has ended
/// and the mob server has validated the prize; there is no mob server here, so no mob is ever
/// validated and no prize is due.
/// </summary>
public class FredMobCompletedMobs
{
	private const string LAST_KNOWN_MOB_ID_KEY = "LastKnownMobId";

	public static bool IsCompletedMob(int mobId)
	{
		foreach (GameData.CompletedMob mob in GameDataBase<GameData>.Instance.CompletedMobs)
		{
			if (mob.id == mobId && !mob.removed)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Records a completed mob that ends at endDate (UTC).
	/// </summary>
	public static void AddCompletedMob(int mobId, DateTime endDate)
	{
		int end = (int)(endDate - DateUtil.ConvertToDateTime(0)).TotalSeconds;
		GameDataBase<GameData>.Instance.AddOrUpdateCompletedMob(mobId, end, false);
		GameDataBase<GameData>.Instance.Save();
	}

	/// <summary>
	/// Marks a completed mob's prize as given.
	/// </summary>
	public static void RemoveCompletedMob(int mobId)
	{
		foreach (GameData.CompletedMob mob in GameDataBase<GameData>.Instance.CompletedMobs)
		{
			if (mob.id == mobId)
			{
				GameDataBase<GameData>.Instance.AddOrUpdateCompletedMob(mobId, mob.end, true);
				GameDataBase<GameData>.Instance.Save();
				return;
			}
		}
	}

	/// <summary>
	/// The id of the next completed mob whose prize is due, with the prize; -1 and null when none
	/// is (always here: prizes are validated by the mob server).
	/// </summary>
	public static int GetNextFinishedAndCompletedAndValidatedMob(out FredMobRewardData mob)
	{
		mob = null;
		return -1;
	}

	/// <summary>
	/// Asks the mob server to validate the prizes of the completed mobs that have ended; there is
	/// no mob server here.
	/// </summary>
	public static void CheckFinishedMobsAgainstServer()
	{
	}

	public static void SetLastKnownMobId(int mobId)
	{
		PlayerPrefsWrapper.SetInt(LAST_KNOWN_MOB_ID_KEY, mobId);
		PlayerPrefsWrapper.Save();
	}

	/// <summary>
	/// The last mob the player was shown; -1 before any.
	/// </summary>
	public static int GetLastKnownMobId()
	{
		return PlayerPrefsWrapper.GetInt(LAST_KNOWN_MOB_ID_KEY, -1);
	}
}
