using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The versus races the game offers. Single-player stages are the levels of the versus levels
/// table (LevelsDataManager), one stage per level in the table's order, with no requirement; their
/// ghost rivals and rewards are those of the map's race data (VersuslevelSelect, set in the
/// editor), the data every level race of the map starts with. Multiplayer races
/// are set on the component (none by default). The match lists come from VersusMatchListDataCache.
/// </summary>
public class VersusListManager : MonoBehaviorSingleton<VersusListManager>
{
	public VersusMultiplayerData[] multiplayerVersus = new VersusMultiplayerData[0];

	private VersusSinglePlayerData[] singlePlayer;

	public VersusSinglePlayerData[] singlePlayerVersus
	{
		get
		{
			if (this.singlePlayer == null)
			{
				this.singlePlayer = LoadSinglePlayerVersus();
			}
			return this.singlePlayer;
		}
	}

	/// <summary>
	/// Received matches still waiting for the player's race.
	/// </summary>
	public VersusMatchListData pendingMatches
	{
		get
		{
			VersusMatchListData list = VersusMatchListDataCache.GetMatchesList();
			return new VersusMatchListData(new List<VersusMatchData>(), list.ReceivedMatches.FindAll(x => !x.IsFinished()));
		}
	}

	/// <summary>
	/// Sent matches that have finished and whose result the player has not seen yet.
	/// </summary>
	public VersusMatchListData unseenMatches
	{
		get
		{
			VersusMatchListData list = VersusMatchListDataCache.GetMatchesList();
			return new VersusMatchListData(list.SentMatches.FindAll(x => x.IsFinished()), new List<VersusMatchData>());
		}
	}

	public VersusMultiplayerData GetMultiplayerById(int id)
	{
		foreach (VersusMultiplayerData versus in this.multiplayerVersus)
		{
			if (versus.id == id)
			{
				return versus;
			}
		}
		return null;
	}

	public VersusMultiplayerData GetMultiplayerByVehicleAndDifficulty(VehicleType vehicle, DifficultyType difficulty)
	{
		foreach (VersusMultiplayerData versus in this.multiplayerVersus)
		{
			if (versus.track.vehicle == vehicle && versus.difficulty == difficulty)
			{
				return versus;
			}
		}
		return null;
	}

	private static VersusSinglePlayerData[] LoadSinglePlayerVersus()
	{
		List<VersusSinglePlayerData> stages = new List<VersusSinglePlayerData>();
		for (int id = 1; id <= LevelsDataManager.MaxLevel; id++)
		{
			LevelDataInfo level = LevelsDataManager.Instance.GetLevelDataById(id);
			if (level == null)
			{
				break;
			}
			VersusSinglePlayerData stage = new VersusSinglePlayerData();
			stage.id = level.Id;
			stage.stageNumber = level.Id;
			stage.track = new VersusTrackData();
			stage.track.weather = level.WeatherType;
			stage.track.weatherLevel = level.WeatherLevel;
			stage.track.vehicle = VehicleType.None;
			stage.requirements = new VersusRequirementsData();
			VersusSinglePlayerData map = VersuslevelSelect.CurrentVersusData_;
			stage.reward1 = map != null ? map.reward1 : NoReward();
			stage.reward2 = map != null ? map.reward2 : NoReward();
			stage.ghosts = map != null ? map.ghosts : new GhostAvatarDescription[0];
			stages.Add(stage);
		}
		return stages.ToArray();
	}

	private static VersusRewardData NoReward()
	{
		VersusRewardData reward = new VersusRewardData();
		reward.rewardType = RewardsManager.RewardType.None;
		return reward;
	}
}
