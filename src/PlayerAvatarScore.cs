/*
 * Turns distance travelled, near misses, kills, traps and destroyed items into points added to the
 * player, and saves and reports the high score. Initialize and Reset cache the difficulty and the
 * location, and the location chooses the per-meter value. Initialize also subscribes once to the
 * adrenaline near-miss event and the game events; OnDestroy unsubscribes. Event points are scaled
 * by GetScoreMultiplier, and distance points also by adrenaline level. In versus modes both use
 * the level's difficulty instead.
 */
using UnityEngine;

public class PlayerAvatarScore : MonoBehaviour
{
	[HideInInspector]
	public PlayerAvatar player;
	[HideInInspector]
	public PlayerAvatarAdrenaline adrenaline;
	[HideInInspector]
	public AvatarFlags flags;

	// travelled distance
	public float MetersValueFrozenLane = 0.25f;
	public float MetersValueIcyCaves = 0.5f;
	public float MetersValueDangerCliffs = 0.25f;
	/// <summary>
	/// Fractional points carried between distance updates, so no partial point is lost.
	/// </summary>
	private float remainderScoreTravelledDistance = 0.0f;
	
	// near misses
	public int SkullyValue = 25;
	public int NearMissValue = 400;
	public int SlalomNearMissValue = 800;

	// enemies
	public int KillPenguinValue = 200;
	public int KillEskimoValue = 1000;
	public int KillEskimoDoubleValue = 2000;
	public int KillEskimoCarrierValue = 1000;
	
	// traps
	public int TriggerTrapValue = 1000;
	public int DestroyTrapValue = 1000;

	// breakables
	public int DestroyBreakableValue = 150;
	
	private float currentDifficulty;
	private LocationType currentLocation;
	private float metersValue;
	/// <summary>
	/// Ensures the event handlers are added only on the first Initialize, so later calls do not
	/// subscribe twice.
	/// </summary>
	private bool firstInit = true;
	
	public int Score
	{
		get
		{
			return flags.score;
		}

		set 
		{
			flags.score = value;
		}
	}

	public int Highscore
	{
		get
		{
			return GameDataBase<GameData>.Instance.GetHighscore();
		}
	}
	
	public void Initialize()
	{
		// The cast truncates the difficulty to a whole number before it is stored.
		currentDifficulty = (int)MonoBehaviorSingleton<DifficultyParameters>.Instance.CurrentDifficulty;
		currentLocation = DefaultTrackGenerator.Instance.ActiveLocation;
		UpdateMetersValue();
		if (firstInit)
		{
			firstInit = false;
			// events
			adrenaline.NearMissEvent += OnNearMiss;

			GameEventDispatcher.AddListener("npckilled", OnNpcKilled, false);
			GameEventDispatcher.AddListener("traptriggered", OnTrapTriggered, false);
			GameEventDispatcher.AddListener("itemDestroyed", OnItemDestroyed, false);
		}
	}

	public void OnDestroy()
	{
		adrenaline.GetLevel();
		if (adrenaline)
		{
			adrenaline.NearMissEvent -= OnNearMiss;
		}
		GameEventDispatcher.RemoveListener("npckilled", OnNpcKilled);
		GameEventDispatcher.RemoveListener("traptriggered", OnTrapTriggered);
		GameEventDispatcher.RemoveListener("itemDestroyed", OnItemDestroyed);
	}

	public void Reset()
	{
		remainderScoreTravelledDistance = 0.0f;
		currentDifficulty = (int)MonoBehaviorSingleton<DifficultyParameters>.Instance.CurrentDifficulty;
		currentLocation = DefaultTrackGenerator.Instance.ActiveLocation;
		UpdateMetersValue();
	}

	void UpdateMetersValue()
	{
		// Locations not listed here keep the previous metersValue.
		switch (currentLocation)
		{
			case LocationType.FrozenLane:
				metersValue = MetersValueFrozenLane; break;
			case LocationType.IcyCaves:
				metersValue = MetersValueIcyCaves; break;
			case LocationType.DangerCliffs:
				metersValue = MetersValueDangerCliffs; break;
		}
	}
	
	public float GetTravelledDistanceScoreMultiplier()
	{
		// Ignore the adrenaline for the Versus
		if (GameModeManager.IsAnyVersusMode())
		{
			return VersusManager.Instance.CurrentLevelDataInfo.Difficulty;
		}

		// Example: difficulty 1 and adrenaline level 2 give (1 + 1) * 2 = 4.
		return (currentDifficulty + 1) * adrenaline.GetLevel();
	}

	public float GetScoreMultiplier()
	{
		// Ignore the adrenaline for the Versus
		if (GameModeManager.IsAnyVersusMode())
		{
			return VersusManager.Instance.CurrentLevelDataInfo.Difficulty;
		}

		return (currentDifficulty + 1);
	}

	public void OnIncreaseTravelledDistance(float amount)
	{
		if (!player.Alive)
		{
			return;
		}
		// In versus modes, distance stops scoring once versusEndHit is set.
		if (GameModeManager.IsAnyVersusMode() && !CharHelper.GetAvatar().flags.versusEndHit)
		{
			remainderScoreTravelledDistance += amount * metersValue * (GetTravelledDistanceScoreMultiplier() + 1);
			int intScore = (int)remainderScoreTravelledDistance;
			player.AddPoints(intScore);
			remainderScoreTravelledDistance -= intScore;
		}
		else if(!GameModeManager.IsAnyVersusMode())
		{
			// Example: amount 1, metersValue 0.25 and multiplier 4 add 0.25 * 5 = 1.25. One point
			// is awarded and 0.25 is kept, so the next identical update reaches 1.5 and awards one
			// more.
			remainderScoreTravelledDistance += amount * metersValue * (GetTravelledDistanceScoreMultiplier() + 1);
			int intScore = (int)remainderScoreTravelledDistance;
			player.AddPoints(intScore);
			remainderScoreTravelledDistance -= intScore;
		}
	}

	public void OnCoinsCollected(int amount)
	{
	}

	void OnNearMiss(float obj)
	{
		// Every near miss also raises the mission risk counter and saves mission data.
		MissionMonthDayManager.Risk_Count++;
		MissionMonthDayManager.Instance.ShowChange("Risk_Count");
		MissionMonthDayManager.SaveData();
		// A near miss while slaloming is worth 800 by default instead of 400, both scaled by
		// GetScoreMultiplier. NearMissSlalom and NearMissSlalomLife rise in both cases.
		if (player.avatarStateMachine.GetCurrentState() == ActionCode.SLALOMING)
		{
			Debug.Log("Score + SlalomNearMissValue: " + SlalomNearMissValue);
			player.flags.NearMissSlalom2++;
			player.flags.NearMissSlalom++;
			player.flags.NearMissSlalomLife++;
			MissionAchieveManager.CJNearMissSlalom++;
			player.AddPoints(SlalomNearMissValue * GetScoreMultiplier());
		}
		else
		{
			player.flags.NearMissSlalom++;
			player.flags.NearMissSlalomLife++;
			MissionAchieveManager.CJNearMissTraps++;
			Debug.Log("Score + NearMissValue: " + NearMissValue);
			player.AddPoints(NearMissValue * GetScoreMultiplier());
		}
	}

	void OnNpcKilled(object sender, GameEvent e)
	{
		NpcKilledEvent npcKilledEvent = (NpcKilledEvent)e;

		switch (npcKilledEvent.npcType)
		{ 
			case NpcType.Eskimo:
				player.AddPoints(KillEskimoValue * GetScoreMultiplier());
			break;
			case NpcType.EskimoDouble:
				player.AddPoints(KillEskimoDoubleValue * GetScoreMultiplier());
			break;
			case NpcType.EskimoCarrier:
				player.AddPoints(KillEskimoCarrierValue * GetScoreMultiplier());
			break;
			case NpcType.Penguin:
				// Versus mode adds 10 points per GetLianNum on top of the scaled penguin value.
				if(GameModeManager.IsAnyVersusMode())
					player.AddPoints(KillPenguinValue * GetScoreMultiplier() + 10*BonusShowManager.Instance.GetLianNum);
				else
					player.AddPoints(KillPenguinValue * GetScoreMultiplier());
			break;
		}
	}

	void OnTrapTriggered(object sender, GameEvent e)
	{
		player.AddPoints(TriggerTrapValue * GetScoreMultiplier());
	}

	void OnItemDestroyed(object sender, GameEvent e)
	{
		ItemDestroyedEvent itemDestroyedEvent = (ItemDestroyedEvent)e;

		switch (itemDestroyedEvent.item.itemType)
		{
			case ItemType.Trap:
				player.AddPoints(DestroyTrapValue * GetScoreMultiplier());
				break;
			case ItemType.Breakable:
				player.AddPoints(DestroyBreakableValue * GetScoreMultiplier());
				break;
		}
	}

	public void OnItemAddPoints(int points)
	{
		player.AddPoints(points * GetScoreMultiplier());
	}

	public void SaveScore()
	{
		// A new best is stored and marked unsent so the block below reports it.
		if (flags.score > Highscore)
		{
			GameDataBase<GameData>.Instance.SetHighscore(flags.score);
            GameDataBase<GameData>.Instance.HighscoreSent = false;
		}

		if (SolnoLioLeaderboards.Instance != null && Social.Active.localUser.authenticated)
		{
            // Reports the stored high score when it has not been sent yet. The level defaults to 1
            // when there is no account data.
            if (flags.score > Highscore || !GameDataBase<GameData>.Instance.HighscoreSent)
            {
                GameDataBase<GameData>.Instance.HighscoreSent = true;
                int level = PlayerAccount.GameData != null ? PlayerAccount.GameData.Level : 1;
                SolnoLioLeaderboards.Instance.ReportScore("score", Highscore, level);
            }
		}

	    if (Social.localUser.authenticated)
	    {
            // Reports this run's score rather than the stored high score, with no completion
            // callback.
            Social.ReportScore(flags.score, "YOUR_LEADERBOARD_ID", null);
	    }
	}
}
