using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's missions: the Mission components under this object, in their order, of which
/// ACTIVE_MISSIONS_SLOTS are active at a time. The active ones and their progress come from
/// GameData; an empty slot takes the next mission not completed yet, and once all are completed the
/// next iteration begins with none completed. A completed mission stays in its slot (the result
/// screens show it) until the mission-complete screen stores its star, when it is recorded as
/// completed and replaced. Missions report their progress here (IMissionProgressReceiver), and the
/// OnMissionProgress and OnMissionCompleted events pass it on.
/// </summary>
public class MissionsManager : MonoBehaviorSingleton<MissionsManager>, IMissionProgressReceiver
{
	public const int ACTIVE_MISSIONS_SLOTS = 3;

	public event Action<Mission> OnMissionProgress;

	public event Action<Mission, bool> OnMissionCompleted;

	private Mission[] missions = new Mission[0];

	private Mission[] activeMissions = new Mission[ACTIVE_MISSIONS_SLOTS];

	protected override void Initialize()
	{
		missions = GetComponentsInChildren<Mission>(true);
		LoadMissionsStateFromGameData();
		FillEmptySlots();
	}

	public int GetActiveMissionsSlotsCount()
	{
		return ACTIVE_MISSIONS_SLOTS;
	}

	/// <summary>
	/// The mission in slot i; null for an empty slot or a slot out of range.
	/// </summary>
	public Mission GetActiveMission(int i)
	{
		if (i < 0 || i >= activeMissions.Length)
		{
			return null;
		}
		return activeMissions[i];
	}

	public List<Mission> GetActiveMissionsCompleted()
	{
		List<Mission> completed = new List<Mission>();
		foreach (Mission mission in activeMissions)
		{
			if (mission != null && mission.completed)
			{
				completed.Add(mission);
			}
		}
		return completed;
	}

	/// <summary>
	/// True when an active mission still to do is of one of the types, or needs the vehicle (not
	/// None). Every mission counts for MissionDateType.ANY.
	/// </summary>
	public bool HasActiveMission(MissionDateType dateType, MissionType[] types, VehicleType vehicle)
	{
		foreach (Mission mission in activeMissions)
		{
			if (mission == null || mission.completed)
			{
				continue;
			}
			if ((types != null && Array.IndexOf(types, mission.type) >= 0) || (vehicle != VehicleType.None && mission.vehicleType == vehicle))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A run starts: the active ones count again: each hears its events.
	/// </summary>
	public void SessionStarted()
	{
		foreach (Mission mission in activeMissions)
		{
			if (mission != null)
			{
				mission.Listen(this);
			}
		}
	}

	/// <summary>
	/// The mission-complete screen stores the stars (LevelUpGUI.test): the completed missions are
	/// recorded and replaced, so that LevelUpManager.Reset credits none of them again.
	/// </summary>
	public void RetireCompletedMissions()
	{
		GameData gameData = GameDataBase<GameData>.Instance;
		for (int i = 0; i < activeMissions.Length; i++)
		{
			Mission mission = activeMissions[i];
			if (mission != null && mission.completed)
			{
				gameData.SetMissionComplete(mission.id);
				mission.missionActive = false;
				activeMissions[i] = null;
			}
		}
		FillEmptySlots();
	}

	/// <summary>
	/// Writes the active missions (and the completed ones among them) into GameData and saves it.
	/// </summary>
	public void SaveMissionsStateToGameData()
	{
		GameData gameData = GameDataBase<GameData>.Instance;
		gameData.SetActiveMissionsCount(ACTIVE_MISSIONS_SLOTS);
		for (int i = 0; i < activeMissions.Length; i++)
		{
			Mission mission = activeMissions[i];
			if (mission != null)
			{
				gameData.SetActiveMissionProgress(i, mission);
				if (mission.completed)
				{
					gameData.SetMissionComplete(mission.id);
				}
			}
		}
		gameData.Save();
	}

	public void MissionProgress(Mission mission, bool reportProgress)
	{
		if (reportProgress && OnMissionProgress != null)
		{
			OnMissionProgress(mission);
		}
	}

	public void MissionCompleted(Mission mission, bool isSkip)
	{
		mission.completed = true;
		if (OnMissionCompleted != null)
		{
			OnMissionCompleted(mission, isSkip);
		}
	}

	private void LoadMissionsStateFromGameData()
	{
		GameData.MissionProgress[] saved = GameDataBase<GameData>.Instance.GetActiveMissionProgress();
		if (saved == null)
		{
			return;
		}
		for (int i = 0; i < saved.Length && i < activeMissions.Length; i++)
		{
			Mission mission = saved[i] != null ? FindMission(saved[i].id) : null;
			if (mission == null || IsActive(mission))
			{
				continue;
			}
			mission.difficulty = saved[i].difficulty;
			mission.iteration = saved[i].iteration;
			mission.progress = saved[i].progress;
			mission.completed = mission.progress >= mission.ParameterAmount;
			mission.missionActive = true;
			activeMissions[i] = mission;
		}
	}

	private void FillEmptySlots()
	{
		GameData gameData = GameDataBase<GameData>.Instance;
		for (int i = 0; i < activeMissions.Length; i++)
		{
			if (activeMissions[i] != null)
			{
				continue;
			}
			foreach (Mission mission in missions)
			{
				if (!IsActive(mission) && !gameData.CompletedMissions.Contains(mission.id))
				{
					mission.iteration = gameData.MissionsIteration;
					mission.progress = 0;
					mission.completed = false;
					mission.missionActive = true;
					activeMissions[i] = mission;
					break;
				}
			}
			if (activeMissions[i] == null && gameData.CompletedMissions.Count > 0)
			{
				gameData.MissionsIteration++;
				gameData.CompletedMissions.Clear();
				i--;
			}
		}
	}

	private Mission FindMission(int id)
	{
		foreach (Mission mission in missions)
		{
			if (mission.id == id)
			{
				return mission;
			}
		}
		return null;
	}

	private bool IsActive(Mission mission)
	{
		return Array.IndexOf(activeMissions, mission) >= 0;
	}
}
