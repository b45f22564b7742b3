/*
 * OnExecute casts the stored tree to a dictionary and copies every key back into gd: scalars
 * first, then the item, mission, mob and consumable lists, and last the unsynced cash and XP
 * actions. Each value passes through the To* converters, which GD_MergeCommand also uses, so a
 * number may arrive as any numeric type or as numeric text. Any exception, from a missing or
 * mistyped key or a bad cast, ends in OnError with its message; otherwise OnSuccess gets the same
 * gd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Writes a tree made by GD_SerializeCommand (as decoded from JSON, or as merged) back into the
/// game data, replacing what it held.
/// </summary>
public class GD_DeserializeCommand : GD_Command<GameData>
{
	private Action<GameData> OnSuccess;

	private Action<string> OnError;

	private object serialized;

	public GD_DeserializeCommand(GameData gd, object serialized, Action<GameData> onSuccess, Action<string> onError) : base(gd)
	{
		this.OnSuccess = onSuccess;
		this.OnError = onError;
		this.serialized = serialized;
	}

	protected override void OnExecute(GameData gd)
	{
		// A throw partway through leaves the fields written before it in gd; nothing is rolled
		// back.
		try
		{
			this.Deserialize(gd, (IDictionary)this.serialized);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("[GD_DeserializeCommand] Error while deserializing..." + ex.ToString());
			if (this.OnError != null)
			{
				this.OnError(ex.Message);
			}
			return;
		}
		if (this.OnSuccess != null)
		{
			this.OnSuccess(gd);
		}
	}

	private void Deserialize(GameData gd, IDictionary data)
	{
		gd.SetPlayerSoftCash(ToInt(data["SoftCash"]));
		gd.SetPlayerHardCash(ToInt(data["HardCash"]));
		gd.PendingEarning = ToInt(data["PendingEarning"]);
		gd.PendingEarningHardCash = ToBool(data["PendingEarningHardCash"]);
		gd.ConsecutiveDays = ToInt(data["ConsecutiveDays"]);
		gd.Highscore = ToInt(data["Highscore"]);
		gd.HighscoreSent = ToBool(data["HighscoreSent"]);
		gd.LastDailyReward = ToDate(data["LastDailyReward"]);
		gd.LastTwitterDate = ToDate(data["LastTwitterDate"]);
		gd.LastFacebookDate = ToDate(data["LastFacebookDate"]);
		gd.Level = ToInt(data["Level"]);
		gd.PlayerLevel = ToInt(data["PlayerLevel"]);
		gd.CurrentXP = ToInt(data["CurrentXP"]);
		gd.PlayerExp = ToFloat(data["PlayerExp"]);
		gd.IsVIP = ToBool(data["IsVIP"]);
		gd.PlayerStrength = ToInt(data["PlayerStrength"]);
		gd.EndlessStrength = ToBool(data["EndlessStrength"]);
		gd.StarNo = ToInt(data["StarNo"]);
		gd.VersusSinglePlayerStage = ToInt(data["VersusSinglePlayerStage"]);
		gd.FailedNo = ToInt(data["FailedNo"]);
		gd.PlayedMultiplayerMatchesCount = ToInt(data["PlayedMultiplayerMatchesCount"]);
		gd.LastPlayedMultiplayerMatchesCountResetDate = ToDate(data["LastPlayedMultiplayerMatchesCountResetDate"]);
		gd.MaxMultiplayerMatchesPerDay = ToInt(data["MaxMultiplayerMatchesPerDay"]);
		gd.MultiplayerMatchCostInGems = ToInt(data["MultiplayerMatchCostInGems"]);
		gd.Percent = ToFloat(data["Percent"]);
		gd.SetBonusCap(ToInt(data["BonusCap"]));
		gd.MissionsIteration = ToInt(data["MissionsIteration"]);

		// Each list is cleared before it is refilled, so the tree replaces the local entries
		// instead of adding to them.
		gd.PurchasedItems.Clear();
		foreach (IDictionary item in (IList)data["Items"])
		{
			gd.AddItemsWithoutCounting(ToInt(item["Id"]), ToInt(item["Upgrade"]), ToInt(item["Count"]));
		}

		gd.CompletedMissions.Clear();
		foreach (object id in (IList)data["CompletedMissions"])
		{
			gd.SetMissionComplete(ToInt(id));
		}

		// A null list comes from GD_SerializeCommand when the game data had no active missions,
		// and is kept as null; a null slot is skipped, so its index keeps whatever
		// SetActiveMissionsCount left there.
		IList activeMissions = (IList)data["ActiveMissions"];
		if (activeMissions == null)
		{
			gd.ActiveMissionProgress = null;
		}
		else
		{
			gd.SetActiveMissionsCount(activeMissions.Count);
			for (int i = 0; i < activeMissions.Count; i++)
			{
				IDictionary mission = (IDictionary)activeMissions[i];
				if (mission != null)
				{
					gd.SetActiveMissionProgress(i, ToInt(mission["id"]), ToInt(mission["difficulty"]), ToInt(mission["iteration"]), ToInt(mission["progress"]), ToFloat(mission["percent"]));
				}
			}
		}

		gd.ClearCompletedMobs();
		foreach (IDictionary mob in (IList)data["CompletedMobs"])
		{
			gd.AddOrUpdateCompletedMob(ToInt(mob["id"]), ToInt(mob["end"]), ToBool(mob["removed"]));
		}

		// A fresh dictionary; when two entries share an Id, the later one wins.
		gd.ConsumableActions = new Dictionary<int, ConsumableAction>();
		foreach (IDictionary action in (IList)data["ConsumableActions"])
		{
			int id = ToInt(action["Id"]);
			gd.ConsumableActions[id] = new ConsumableAction(id, ToInt(action["Count"]));
		}
		gd.SoftCashAction.Cash = ToInt(data["SoftCashAction"]);
		gd.HardCashAction.Cash = ToInt(data["HardCashAction"]);
		gd.XPAction.XP = ToInt(data["XPAction"]);
	}

	/// <summary>
	/// Convert rounds a floating value to the nearest integer, a half to the even one, so 2.5 gives
	/// 2 and 3.5 gives 4; a numeric string is parsed with the invariant culture.
	/// </summary>
	internal static int ToInt(object value)
	{
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	internal static float ToFloat(object value)
	{
		return Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	internal static bool ToBool(object value)
	{
		return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
	}

	private static DateTime ToDate(object value)
	{
		return new DateTime(ToTicks(value));
	}

	/// <summary>
	/// GD_SerializeCommand writes dates as tick counts in a string; going through text lets a
	/// string or an integer be read alike, and "0" becomes DateTime.MinValue through ToDate.
	/// </summary>
	internal static long ToTicks(object value)
	{
		return long.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
	}
}
