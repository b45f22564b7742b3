/*
 * OnExecute reads gd once and builds one Hashtable, scalars first and then lists of small
 * Hashtables for items, active missions, completed mobs and consumable actions, and hands it to
 * OnSuccess; it catches nothing, so an exception rises to the caller. The key names and their case
 * (Id for items and actions, id for missions and mobs) must match what GD_DeserializeCommand and
 * GD_MergeCommand read.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Turns the saved game into a JSON-ready tree (Hashtable, ArrayList, numbers, strings, bools):
/// cash, items, progress, missions, mobs, dates and the changes not yet synced (the actions).
/// Dates are stored as their ticks in a string. GD_DeserializeCommand reads the same keys.
/// </summary>
public class GD_SerializeCommand : GD_Command<GameData>
{
	private Action<object> OnSuccess;

	public GD_SerializeCommand(GameData gd, Action<object> onSuccess, Action<string> onError) : base(gd)
	{
		this.OnSuccess = onSuccess;
	}

	protected override void OnExecute(GameData gd)
	{
		Hashtable data = new Hashtable();
		data["SoftCash"] = gd.PlayerSoftCash;
		data["HardCash"] = gd.PlayerHardCash;
		data["PendingEarning"] = gd.PendingEarning;
		data["PendingEarningHardCash"] = gd.PendingEarningHardCash;
		data["ConsecutiveDays"] = gd.ConsecutiveDays;
		data["Highscore"] = gd.Highscore;
		data["HighscoreSent"] = gd.HighscoreSent;
		// Ticks as text, read back by ToTicks; DateTime.MinValue gives "0".
		data["LastDailyReward"] = gd.LastDailyReward.Ticks.ToString();
		data["LastTwitterDate"] = gd.LastTwitterDate.Ticks.ToString();
		data["LastFacebookDate"] = gd.LastFacebookDate.Ticks.ToString();
		data["Level"] = gd.Level;
		data["PlayerLevel"] = gd.PlayerLevel;
		data["CurrentXP"] = gd.CurrentXP;
		data["PlayerExp"] = gd.PlayerExp;
		data["IsVIP"] = gd.IsVIP;
		data["PlayerStrength"] = gd.PlayerStrength;
		data["EndlessStrength"] = gd.EndlessStrength;
		data["StarNo"] = gd.StarNo;
		data["VersusSinglePlayerStage"] = gd.VersusSinglePlayerStage;
		data["FailedNo"] = gd.FailedNo;
		data["PlayedMultiplayerMatchesCount"] = gd.PlayedMultiplayerMatchesCount;
		data["LastPlayedMultiplayerMatchesCountResetDate"] = gd.LastPlayedMultiplayerMatchesCountResetDate.Ticks.ToString();
		data["MaxMultiplayerMatchesPerDay"] = gd.MaxMultiplayerMatchesPerDay;
		data["MultiplayerMatchCostInGems"] = gd.MultiplayerMatchCostInGems;
		data["Percent"] = gd.Percent;
		data["BonusCap"] = gd.BonusCap;
		data["MissionsIteration"] = gd.MissionsIteration;

		ArrayList items = new ArrayList();
		foreach (GameData.ItemData item in gd.PurchasedItems)
		{
			Hashtable entry = new Hashtable();
			entry["Id"] = item.Id;
			entry["Upgrade"] = item.Upgrade;
			entry["Count"] = item.Count;
			items.Add(entry);
		}
		data["Items"] = items;

		// A copy, so later changes to gd's list do not reach the tree.
		data["CompletedMissions"] = new ArrayList(gd.CompletedMissions);

		// ActiveMissions stays null when gd has none, and a null slot is written as null, so each
		// mission keeps its index when GD_DeserializeCommand reads it back.
		ArrayList activeMissions = null;
		if (gd.ActiveMissionProgress != null)
		{
			activeMissions = new ArrayList();
			foreach (GameData.MissionProgress mission in gd.ActiveMissionProgress)
			{
				if (mission == null)
				{
					activeMissions.Add(null);
					continue;
				}
				Hashtable entry = new Hashtable();
				entry["id"] = mission.id;
				entry["progress"] = mission.progress;
				entry["difficulty"] = mission.difficulty;
				entry["iteration"] = mission.iteration;
				entry["percent"] = mission.percent;
				activeMissions.Add(entry);
			}
		}
		data["ActiveMissions"] = activeMissions;

		ArrayList mobs = new ArrayList();
		foreach (GameData.CompletedMob mob in gd.CompletedMobs)
		{
			Hashtable entry = new Hashtable();
			entry["id"] = mob.id;
			entry["end"] = mob.end;
			entry["removed"] = mob.removed;
			mobs.Add(entry);
		}
		data["CompletedMobs"] = mobs;

		// Each action is the change in an item's count not yet synced; GD_MergeCommand adds it to
		// the server's count and keeps at least 0, so a server count of 5 with an action of -2
		// gives 3.
		ArrayList consumables = new ArrayList();
		foreach (ConsumableAction action in gd.ConsumableActions.Values)
		{
			Hashtable entry = new Hashtable();
			entry["Id"] = action.Id;
			entry["Count"] = action.Count;
			consumables.Add(entry);
		}
		data["ConsumableActions"] = consumables;
		// The unsynced cash and XP changes; GD_MergeCommand adds the cash ones to the server's
		// cash.
		data["SoftCashAction"] = gd.SoftCashAction.Cash;
		data["HardCashAction"] = gd.HardCashAction.Cash;
		data["XPAction"] = gd.XPAction.XP;

		if (this.OnSuccess != null)
		{
			this.OnSuccess(data);
		}
	}
}
