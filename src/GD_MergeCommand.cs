using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Merges the saved game from the server with the local one. The server holds the values last
/// synced; the local actions hold what changed here since then. So the cash is the server's plus
/// the local cash actions, a consumable's count is the server's plus its local action, and an item
/// bought here is added. Progress keeps the higher of the two, lists of completed missions and
/// mobs are joined, and the later date wins. Everything else is the local value. The local actions
/// are kept, so that a failed write to the server loses nothing; GameData clears them once written.
/// </summary>
public class GD_MergeCommand : GD_Command<GameData>
{
	private Action<object> OnSuccess;

	private Action<string> OnError;

	private object serverSide;

	private object local;

	public GD_MergeCommand(GameData gd, object serverSide, object local, Action<object> onSuccess, Action<string> onError) : base(gd)
	{
		this.OnSuccess = onSuccess;
		this.OnError = onError;
		this.serverSide = serverSide;
		this.local = local;
	}

	protected override void OnExecute(GameData gd)
	{
		Hashtable final;
		try
		{
			final = Merge((IDictionary)this.serverSide, (IDictionary)this.local);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("[GD_MergeCommand] Error while merging..." + ex.ToString());
			if (this.OnError != null)
			{
				this.OnError(ex.Message);
			}
			return;
		}
		if (this.OnSuccess != null)
		{
			this.OnSuccess(final);
		}
	}

	private static Hashtable Merge(IDictionary server, IDictionary local)
	{
		Hashtable final = new Hashtable();
		foreach (object key in local.Keys)
		{
			final[key] = local[key];
		}

		final["SoftCash"] = Math.Max(0, GD_DeserializeCommand.ToInt(server["SoftCash"]) + GD_DeserializeCommand.ToInt(local["SoftCashAction"]));
		final["HardCash"] = Math.Max(0, GD_DeserializeCommand.ToInt(server["HardCash"]) + GD_DeserializeCommand.ToInt(local["HardCashAction"]));
		final["Items"] = MergeItems((IList)server["Items"], (IList)local["Items"], (IList)local["ConsumableActions"]);

		int serverLevel = GD_DeserializeCommand.ToInt(server["PlayerLevel"]);
		int localLevel = GD_DeserializeCommand.ToInt(local["PlayerLevel"]);
		if (serverLevel > localLevel || (serverLevel == localLevel && GD_DeserializeCommand.ToInt(server["CurrentXP"]) > GD_DeserializeCommand.ToInt(local["CurrentXP"])))
		{
			final["PlayerLevel"] = server["PlayerLevel"];
			final["CurrentXP"] = server["CurrentXP"];
		}
		foreach (string key in new string[] { "Level", "PlayerExp", "Highscore", "StarNo", "VersusSinglePlayerStage", "BonusCap" })
		{
			if (GD_DeserializeCommand.ToFloat(server[key]) > GD_DeserializeCommand.ToFloat(local[key]))
			{
				final[key] = server[key];
			}
		}
		if (GD_DeserializeCommand.ToInt(server["MissionsIteration"]) > GD_DeserializeCommand.ToInt(local["MissionsIteration"]))
		{
			final["MissionsIteration"] = server["MissionsIteration"];
			final["ActiveMissions"] = server["ActiveMissions"];
		}
		foreach (string key in new string[] { "IsVIP", "EndlessStrength" })
		{
			final[key] = GD_DeserializeCommand.ToBool(server[key]) || GD_DeserializeCommand.ToBool(local[key]);
		}
		foreach (string key in new string[] { "LastTwitterDate", "LastFacebookDate" })
		{
			if (GD_DeserializeCommand.ToTicks(server[key]) > GD_DeserializeCommand.ToTicks(local[key]))
			{
				final[key] = server[key];
			}
		}
		if (GD_DeserializeCommand.ToTicks(server["LastDailyReward"]) > GD_DeserializeCommand.ToTicks(local["LastDailyReward"]))
		{
			final["LastDailyReward"] = server["LastDailyReward"];
			final["ConsecutiveDays"] = server["ConsecutiveDays"];
		}

		ArrayList missions = new ArrayList((IList)server["CompletedMissions"]);
		foreach (object id in (IList)local["CompletedMissions"])
		{
			if (IndexOfInt(missions, GD_DeserializeCommand.ToInt(id)) < 0)
			{
				missions.Add(id);
			}
		}
		final["CompletedMissions"] = missions;

		ArrayList mobs = new ArrayList((IList)local["CompletedMobs"]);
		foreach (IDictionary mob in (IList)server["CompletedMobs"])
		{
			if (IndexOfId(mobs, "id", GD_DeserializeCommand.ToInt(mob["id"])) < 0)
			{
				mobs.Add(mob);
			}
		}
		final["CompletedMobs"] = mobs;
		return final;
	}

	/// <summary>
	/// The server's items, with the local consumable actions added to their counts and the items
	/// bought here added; the higher upgrade wins.
	/// </summary>
	private static ArrayList MergeItems(IList serverItems, IList localItems, IList actions)
	{
		ArrayList items = new ArrayList();
		foreach (IDictionary serverItem in serverItems)
		{
			Hashtable item = new Hashtable();
			item["Id"] = GD_DeserializeCommand.ToInt(serverItem["Id"]);
			item["Upgrade"] = GD_DeserializeCommand.ToInt(serverItem["Upgrade"]);
			item["Count"] = GD_DeserializeCommand.ToInt(serverItem["Count"]);
			items.Add(item);
		}
		foreach (IDictionary localItem in localItems)
		{
			int id = GD_DeserializeCommand.ToInt(localItem["Id"]);
			int index = IndexOfId(items, "Id", id);
			if (index < 0)
			{
				items.Add(localItem);
				continue;
			}
			Hashtable item = (Hashtable)items[index];
			item["Upgrade"] = Math.Max((int)item["Upgrade"], GD_DeserializeCommand.ToInt(localItem["Upgrade"]));
			int action = IndexOfId(actions, "Id", id);
			if (action >= 0)
			{
				item["Count"] = Math.Max(0, (int)item["Count"] + GD_DeserializeCommand.ToInt(((IDictionary)actions[action])["Count"]));
			}
		}
		return items;
	}

	private static int IndexOfId(IList list, string key, int id)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (GD_DeserializeCommand.ToInt(((IDictionary)list[i])[key]) == id)
			{
				return i;
			}
		}
		return -1;
	}

	private static int IndexOfInt(IList list, int value)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (GD_DeserializeCommand.ToInt(list[i]) == value)
			{
				return i;
			}
		}
		return -1;
	}
}
