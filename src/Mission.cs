using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One mission: reach ParameterAmount of something. The missions manager fills the fields and
/// takes the progress that the mission reports (IMissionProgressReceiver); GameData keeps id,
/// difficulty, iteration and progress of the active ones.
/// A tag marks a mission that points at something (a shop item, ...), described by the tag text.
/// type is what the mission counts and vehicleType the vehicle it needs (None: any). While it
/// listens (Listen, from the manager that took it) it hears the mission event of its type: a
/// distance or a time counts its best run total, anything else adds its amount.
/// </summary>
public class Mission : MonoBehaviour
{
	public int id;

	public MissionType type;

	public VehicleType vehicleType = VehicleType.None;

	public int difficulty;

	public int iteration;

	public int progress;

	public int ParameterAmount;

	public MissionIconType iconType;

	public bool completed;

	public bool missionActive;

	/// <summary>
	/// The text shown; "{0}" in it stands for ParameterAmount.
	/// </summary>
	public string missionName = string.Empty;

	public string tagDescription = string.Empty;

	private static readonly Dictionary<MissionType, string> EventOfType = new Dictionary<MissionType, string>
	{
		{ MissionType.CollectItem, ItemCollectedEvent.EVENT_ID },
		{ MissionType.EquipVehicle, VehicleEquippedEvent.EVENT_ID },
		{ MissionType.SurviveWeather, WeatherEvent.SURVIVED_WEATHER },
		{ MissionType.AirTime, MissionTimeEvent.AIR_TIME },
		{ MissionType.NoAccidentsDistance, MissionDistanceEvent.NO_ACCIDENTS_DISTANCE },
		{ MissionType.TrapTriggered, MissionEvent.TRAP_TRIGGERED },
		{ MissionType.ReachDistance, MissionDistanceEvent.REACHED_DISTANCE },
		{ MissionType.ActionJump, MissionEvent.ACTION_JUMP },
		{ MissionType.ActionDoubleJump, MissionEvent.ACTION_DOUBLEJUMP },
		{ MissionType.ActionSlalom, MissionEvent.ACTION_SLALOM },
		{ MissionType.ActionStomp, MissionEvent.ACTION_STOMP },
		{ MissionType.CollectSkullies, MissionSkulliesEvent.SKULLIES_COLLECTED },
		{ MissionType.CollectSkulliesCombo, MissionSkulliesEvent.SKULLIES_COLLECTED_COMBO },
		{ MissionType.ReachAdrenalineMultiplier, MissionEvent.REACHED_ADRENALINE_MULTIPLIER },
		{ MissionType.HoldAdrenalineMultiplier, MissionTimeEvent.ADRENALINE_TIME },
		{ MissionType.HitEskimo, NpcKilledEvent.EVENT_ID },
		{ MissionType.SmashEskimo, NpcKilledEvent.EVENT_ID },
		{ MissionType.NearMiss, NearMissEvent.EVENT_ID },
		{ MissionType.SprintDistance, MissionDistanceEvent.SPRINTING_DISTANCE },
		{ MissionType.DestroyItem, ItemDestroyedEvent.EVENT_ID },
		{ MissionType.TravelDistanceVehicle, MissionDistanceEvent.VEHICLE_DISTANCE },
		{ MissionType.UseWarp, MissionEvent.WARP_USED },
		{ MissionType.TravelDistanceWarp, MissionDistanceEvent.WARP_DISTANCE },
		{ MissionType.CollectSkulliesTreasureCave, MissionSkulliesEvent.SKULLIES_COLLECTED },
		{ MissionType.KillNpcs, NpcKilledEvent.EVENT_ID },
		{ MissionType.UseShield, MissionEvent.SHIELD_USED },
		{ MissionType.UseSafetySpring, MissionEvent.SAFETY_SPRING_USED },
		{ MissionType.SurviveTime, MissionTimeEvent.ALIVE_TIME },
		{ MissionType.UseResurrect, MissionEvent.RESURRECT_USED },
		{ MissionType.GetLuckyBreak, MissionEvent.GOT_LUCKY_BREAK },
		{ MissionType.RailGrindDistance, MissionDistanceEvent.GRIND_DISTANCE },
		{ MissionType.ReaperCloseDistance, MissionDistanceEvent.REAPER_CLOSE_DISTANCE },
		{ MissionType.LeaveEskimoBehind, NpcBehidEvent.EVENT_ID },
		{ MissionType.ScorePoints, MissionPointsEvent.SCORE_POINTS },
		{ MissionType.CollectSkulliesOnAir, MissionSkulliesEvent.SKULLIES_COLLECTED },
	};

	private IMissionProgressReceiver receiver;

	/// <summary>
	/// The mission hears its event from now on (until its object goes) and reports to receiver.
	/// </summary>
	public void Listen(IMissionProgressReceiver receiver)
	{
		string eventName;
		this.receiver = receiver;
		if (EventOfType.TryGetValue(this.type, out eventName))
		{
			GameEventDispatcher.RemoveListener(eventName, this.OnMissionEvent);
			GameEventDispatcher.AddListener(eventName, this.OnMissionEvent);
		}
	}

	private void OnMissionEvent(object sender, GameEvent e)
	{
		if (!this.missionActive || this.completed || this.receiver == null)
		{
			return;
		}
		int amount = 1;
		bool best = false;
		if (e is MissionDistanceEvent)
		{
			MissionVehicleDistanceEvent vehicleEvent = e as MissionVehicleDistanceEvent;
			if (vehicleEvent != null && this.vehicleType != VehicleType.None && vehicleEvent.vehicleType != this.vehicleType)
			{
				return;
			}
			amount = ((MissionDistanceEvent)e).total;
			best = true;
		}
		else if (e is MissionTimeEvent)
		{
			amount = ((MissionTimeEvent)e).total;
			best = true;
		}
		else if (e is MissionEvent)
		{
			amount = ((MissionEvent)e).amount;
			best = this.type == MissionType.ReachAdrenalineMultiplier;
		}
		else if (e is MissionSkulliesEvent)
		{
			MissionSkulliesEvent skullies = (MissionSkulliesEvent)e;
			if (this.type == MissionType.CollectSkulliesOnAir && skullies.skulliesLocation != PickupLocationType.Air)
			{
				return;
			}
			if (this.type == MissionType.CollectSkulliesTreasureCave && !MissionAchieveManager.IsGoldWorld)
			{
				return;
			}
			amount = skullies.amount;
		}
		else if (e is MissionPointsEvent)
		{
			amount = ((MissionPointsEvent)e).points;
		}
		else if (e is NpcKilledEvent)
		{
			NpcKilledEvent killed = (NpcKilledEvent)e;
			if ((this.type == MissionType.HitEskimo && killed.killType != NpcKilledEvent.KillType.Hit) || (this.type == MissionType.SmashEskimo && killed.killType != NpcKilledEvent.KillType.Smash))
			{
				return;
			}
		}
		else if (e is VehicleEquippedEvent && this.vehicleType != VehicleType.None && ((VehicleEquippedEvent)e).vehicleType != this.vehicleType)
		{
			return;
		}
		int newProgress = Mathf.Min(this.ParameterAmount, best ? Mathf.Max(this.progress, amount) : this.progress + amount);
		if (newProgress == this.progress)
		{
			return;
		}
		this.progress = newProgress;
		this.receiver.MissionProgress(this, true);
		if (this.progress >= this.ParameterAmount)
		{
			this.receiver.MissionCompleted(this, false);
		}
	}

	public string GetName()
	{
		return this.missionName;
	}

	/// <summary>
	/// The progress as it is now, during a run too.
	/// </summary>
	public virtual int GetProgressRealTime()
	{
		return this.progress;
	}

	public string ReplaceWildcardsInName(string name)
	{
		return name.Replace("{0}", this.ParameterAmount.ToString());
	}

	public bool HasTag()
	{
		return !string.IsNullOrEmpty(this.tagDescription);
	}

	public string GetTagDescription()
	{
		return this.tagDescription;
	}

	/// <summary>
	/// Completes the mission without playing it (paid for by the caller).
	/// </summary>
	public void SkipMission()
	{
		this.progress = this.ParameterAmount;
		this.completed = true;
	}
}
