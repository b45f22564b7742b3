using System;
using UnityEngine;

/// <summary>
/// The avatar the player rides. Besides what every avatar does, it wires its score, adrenaline,
/// magnet and collision broadcaster, feeds the missions (distances, points, skullies, vehicles),
/// and handles its death: "PlayerDead" is sent, and deathDelay seconds later it takes a life and
/// respawns (a death while respawning respawns again), or, with no life left, ends the run through
/// GameLogic (versus matches end their own).
/// </summary>
public class PlayerAvatar : Avatar
{
	/// <summary>
	/// The player's effects.
	/// </summary>
	[Serializable]
	public class FxContainer
	{
		public MagnetParticleEffect magnetFX;
	}

	public bool canBleed = true;

	public float deathDelay = 2f;

	/// <summary>
	/// The body's material; no model is loaded in this build, so it is whatever the object was given.
	/// </summary>
	public Material playerMaterial;

	public FxContainer fxContainer = new FxContainer();

	[HideInInspector]
	public PlayerAvatarScore score;

	[HideInInspector]
	public PlayerAvatarAdrenaline adrenaline;

	[HideInInspector]
	public PlayerAvatarMagnet magnet;

	[HideInInspector]
	public PlayerCollisionBroadcaster collisionBroadcaster;

	/// <summary>
	/// Gets every point the player is given.
	/// </summary>
	public event Action<int> OnAvatarScoreAddEvent;

	private bool initialized;

	private bool deathHandled;

	/// <summary>
	/// Whether the death being handled ends in a respawn, as the Hud was told when it happened.
	/// </summary>
	private bool respawnAfterDeath;

	public bool IsInitialized
	{
		get
		{
			return initialized;
		}
	}

	public override bool IsPlayer
	{
		get
		{
			return true;
		}
	}

	public void Start()
	{
		if (!initialized)
		{
			Initialize();
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		initialized = true;
		characterCustomization = new CharacterCustomization();
		score = GetComponent<PlayerAvatarScore>();
		adrenaline = GetComponent<PlayerAvatarAdrenaline>();
		magnet = GetComponent<PlayerAvatarMagnet>();
		collisionBroadcaster = GetComponentInChildren<PlayerCollisionBroadcaster>();
		if (fxContainer.magnetFX == null)
		{
			fxContainer.magnetFX = GetComponentInChildren<MagnetParticleEffect>();
		}
		if (score != null)
		{
			score.player = this;
			score.adrenaline = adrenaline;
			score.flags = flags;
		}
		if (magnet != null)
		{
			magnet.player = this;
			magnet.physics = physics;
			magnet.attributes = attributes;
			magnet.flags = flags;
			magnet.Initialize();
		}
		if (collisionBroadcaster != null)
		{
			collisionBroadcaster.Initialize(this);
		}
	}

	/// <summary>
	/// A new run.
	/// </summary>
	public void Reset()
	{
		Reset(true, true);
	}

	protected override void OnReset(bool newGame)
	{
		deathHandled = false;
		if (score != null)
		{
			score.Initialize();
			score.Reset();
		}
		if (magnet != null)
		{
			magnet.Reset();
		}
		if (GameModeManager.IsAnyVersusMode())
		{
			// A race holds the player until the countdown ends.
			MonoBehaviorSingleton<VersusManager>.Instance.OnAvatarReset(this);
		}
	}

	protected override void OnKilled()
	{
		// A kill of an avatar that is already dead changes nothing.
		if (avatarStateMachine.GetCurrentState() >= ActionCode.DEAD)
		{
			return;
		}
		deathHandled = false;
		respawnAfterDeath = WillRespawn;
		GameEventDispatcher.Dispatch(this, new GameEvent("PlayerDead"));
	}

	protected override void OnFixedUpdate()
	{
		if (Alive)
		{
			if (magnet != null)
			{
				magnet.UpdateMagnet();
			}
			return;
		}
		if (deathHandled || flags.deadTime < deathDelay)
		{
			return;
		}
		deathHandled = true;
		// As the Hud was told (WillRespawn): a death while respawning respawns too, with a life if
		// one is left.
		if (respawnAfterDeath)
		{
			if (inventory.GetLives() > 0)
			{
				inventory.ConsumeLife();
			}
			avatarStateMachine.SwitchTo(ActionCode.RESPAWNING);
			// A new life: its own counters start again. The run's totals, which the new life keeps,
			// are banked once, at the run's end.
			int scoresAll = MissionAchieveManager.CJGetScoresAll;
			int coinsAll = MissionAchieveManager.CJGetCoinssAll;
			float airTime = MissionAchieveManager.collectedAirTime;
			int withoutAccidents = MissionAchieveManager.WithoutAccidents;
			flags.SaveflagsData();
			PlayerPrefs.SetInt("CJGetScoresAll", scoresAll);
			PlayerPrefs.SetInt("CJGetCoinssAll", coinsAll);
			PlayerPrefs.SetFloat("collectedAirTime", airTime);
			PlayerPrefs.SetInt("WithoutAccidents", withoutAccidents);
			flags.Reset(false, true);
		}
		else if (!GameModeManager.IsAnyVersusMode())
		{
			MonoBehaviorSingleton<GameLogic>.Instance.RegisterDeathScore(flags.score);
			MonoBehaviorSingleton<GameLogic>.Instance.EndGame();
		}
	}

	protected override void OnIncreaseTravelledDistance(float amount)
	{
		if (score != null)
		{
			score.OnIncreaseTravelledDistance(amount);
		}
		DispatchDistance(MissionDistanceEvent.REACHED_DISTANCE, flags.travelledDistance, ref flags.travelledDistancePartial);
		DispatchDistance(MissionDistanceEvent.NO_ACCIDENTS_DISTANCE, flags.travelledDistanceSinceLastAccident, ref flags.travelledDistanceSinceLastAccidentPartial);
		DispatchDistance(MissionDistanceEvent.SPRINTING_DISTANCE, flags.sprintingDistance, ref flags.sprintingDistancePartial);
		DispatchDistance(MissionDistanceEvent.WARP_DISTANCE, flags.warpDistance, ref flags.warpDistancePartial);
		DispatchDistance(MissionDistanceEvent.GRIND_DISTANCE, flags.grindDistance, ref flags.grindDistancePartial);
		if (ActiveVehicle != null && flags.vehicleDistancePartial >= 1f)
		{
			MissionEventFactory.DispatchMissionVehicleDistanceEvent((int)flags.vehicleDistance, Mathf.RoundToInt(flags.vehicleDistancePartial), ActiveVehicle);
			flags.vehicleDistancePartial = 0f;
		}
	}

	/// <summary>
	/// Sends whole metres: the total and the part since the last send, which then restarts.
	/// </summary>
	private static void DispatchDistance(string eventId, float total, ref float partial)
	{
		if (partial >= 1f)
		{
			MissionEventFactory.DispatchMissionDistanceEvent(eventId, (int)total, Mathf.RoundToInt(partial));
			partial = 0f;
		}
	}

	protected override void OnAddPoints(int amount)
	{
		if (OnAvatarScoreAddEvent != null)
		{
			OnAvatarScoreAddEvent(amount);
		}
		MissionEventFactory.DispatchMissionPointsEvent(MissionPointsEvent.SCORE_POINTS, amount);
	}

	protected override void OnAddSkullies(int amount, PickupLocationType skullyLocation)
	{
		if (score != null)
		{
			score.OnCoinsCollected(amount);
		}
		MissionEventFactory.DispatchMissionSkulliesEvent(MissionSkulliesEvent.SKULLIES_COLLECTED, amount, skullyLocation);
	}

	protected override void OnVehicleEquipped(Vehicle vehicle, Vehicle previousVehicle)
	{
		MissionEventFactory.DispatchVehicleEquippedEvent(vehicle, previousVehicle);
	}
}
