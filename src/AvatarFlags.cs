/*
 * Tracks per-avatar run state: mission counters kept per game, per life or per Reset, distances
 * and timers, and one-shot hit flags that other code raises and consumes. Each XHit method sets
 * its flag and stamps it with updateFrame. UpdateFlags, run with the frame's deltaTime, clears any
 * flag whose stamp no longer matches updateFrame and advances air, alive, sprint and
 * invulnerability timers, sending air and alive progress as mission time events about once a
 * second. SaveflagsData pushes the counters into MissionAchieveManager statics. RememberData,
 * hooked in Start to the physics new-road event, snapshots values that RefreshData later restores.
 */
using UnityEngine;

public class AvatarFlags : MonoBehaviour
{
	/// <summary>
	/// Clears only the "since last dead" consumable counts and collectedLifes, leaving run totals,
	/// timers and hit flags untouched, unlike Reset.
	/// </summary>
	public void Resurrected()
	{
		this.usedLuckyBreaksSinceLastDead = 0;
		this.usedSafetySpringsSinceLastDead = 0;
		this.usedShieldsSinceLastDead = 0;
		this.collectedLifes = 0;
	}

	/// <summary>
	/// Works in three scopes: fields under newGame survive a new life, fields under newLife survive
	/// a call with newLife false, and everything else is cleared on every call. For example,
	/// Reset(true, false) zeros score and collectedCoins but keeps collectedCoinsLife.
	/// </summary>
	public void Reset(bool newGame, bool newLife)
	{
		if (newGame)
		{
			this.NearMissSlalom = 0;
			this.TriggerTraps = 0;
			this.GrabVehicles = 0;
			this.DestroyTrapsOnSnowball = 0;
		}
		if (newLife)
		{
			this.collectedCoinsLife = 0;
			this.CollectTreasuresLife = 0;
			this.NearMissSlalomLife = 0;
			this.TriggerTrapsLife = 0;
			this.GrabVehiclesLife = 0;
			this.DestroyTrapsOnSnowballLife = 0;
		}
		// These counters are cleared on every call, so what SaveflagsData adds from them covers
		// only the span since the last Reset.
		this.collectedMysteryBoxes = 0;
		this.collectedCoinsCombo = 0;
		this.CollectTreasures = 0;
		this.NearMissSlalom2 = 0;
		this.TriggerTrapsAll = 0;
		this.GrabVehiclesAll = 0;
		this.DestroyTrapsOnSnowballAll = 0;
		this.RideSnowmobilePenguinAll = 0;
		this.RideSnowmobileAll = 0;
		this.SurviveMeteorShower1All = 0;
		this.SurviveMeteorShower2All = 0;
		this.SurviveMeteorShower4All = 0;
		this.SurviveLightningStorm1All = 0;
		this.SurviveLightningStorm2All = 0;
		this.SurviveLightningStorm4All = 0;
		this.SurviveBlizzard1All = 0;
		this.SurviveBlizzard2All = 0;
		this.SurviveBlizzard4All = 0;
		this.GetJetpackAll = 0;
		this.RideSnowballFrostieAll = 0;
		this.FlyBirdAll = 0;
		this.NormalScore = 0;
		this.HardScore = 0;
		this.NightmareScore = 0;
		this.CollectSkulliesTreasureCaveAll = 0;
		this.JetpackRefill = 0;
		this.UseShieldAll = 0;
		this.CatchLivesAll = 0;
		this.UseResurrectAll = 0;
		this.GetFruitsAll = 0;
		this.GetCakesAll = 0;
		this.CollectSkulliesOnAirAll = 0;
		this.ActionStompAll = 0;
		if (newGame)
		{
			this.travelledDistance = 0f;
			this.collectedCoins = 0;
			this.collectedFood = 0;
			this.score = 0;
			this.collectedEskimoSpear = 0;
			this.collectedPenguins = 0;
			this.collectedAirTime = 0f;
			this.collectedSnowBallTime = 0f;
			this.collectedSnowMobileTime = 0f;
			this.collectedSprintingTime = 0f;
			this.collectedLifes = 0;
			this.collectedShields = 0;
			this.collectedBucks = 0;
			this.collectedJetPackBombTime = 0f;
			this.aliveTime = 0f;
			this.numberOfUsedResurrects = 0;
		}
		// Cleared on either a new game or a new life, and also by Resurrected.
		if (newGame || newLife)
		{
			this.usedShieldsSinceLastDead = 0;
			this.usedSafetySpringsSinceLastDead = 0;
			this.usedLuckyBreaksSinceLastDead = 0;
		}
		this.deathCamVerticalInitialDistance = 0f;
		this.maxDismemberment = 0;
		this.aliveTimePartial = 0f;
		this.adrenalineTime = 0f;
		this.adrenalineTimePartial = 0f;
		this.lifeTime = 0f;
		this.timeBelowMinSpeed = 0f;
		this.lastCollectedCoinsTime = 0f;
		this.collectedCoinsPortal = 0;
		this.travelledDistancePartial = 0f;
		this.travelledDistanceSinceLastAccident = 0f;
		this.travelledDistanceSinceLastAccidentPartial = 0f;
		this.sprintingDistance = 0f;
		this.sprintingDistancePartial = 0f;
		this.vehicleDistance = 0f;
		this.vehicleDistancePartial = 0f;
		this.warpDistance = 0f;
		this.warpDistancePartial = 0f;
		this.grindDistance = 0f;
		this.grindDistancePartial = 0f;
		this.reaperCloseDistance = 0f;
		this.reaperCloseDistancePartial = 0f;
		// Per-life physics and status state follows; health restarts at 100 and the speed,
		// acceleration and gravity multipliers at the neutral 1.
		this.deathType = AvatarDeathType.None;
		this.lastItemHit = null;
		this.lastItemHitTime = 0f;
		this.health = 100;
		this.ragdollImpactForce = Vector3.zero;
		this.ragdollImpactAngularVelocity = Vector3.zero;
		this.brakingDirection = 0f;
		this.brakingTime = 0f;
		this.hitRecoveryTime = 0f;
		this.verticalElasticityTime = 0f;
		this.verticalElasticityTime2 = 0f;
		this.airTime = 0f;
		this.airTimePartial = 0f;
		this.maxSpeedMultiplier = 1f;
		this.accelerationMultiplier = 1f;
		this.gravityMultiplier = 1f;
		this.acceleratorHit = false;
		this.railHit = false;
		this.warpHit = false;
		this.vehicleHit = false;
		this.portalEnterHit = false;
		this.portalExitHit = false;
		this.versusEndHit = false;
		this.smackedNpc = false;
		this.versusEndHitRaceTimeMs = 0;
		this.portalTime = 0f;
		this.deadTime = 0f;
		this.damageInvulnerabilityTime = 0f;
		this.sideImpactInvulnerabilityTime = 0f;
		this.lastOnFloorTime = 0f;
		this.lastSprintTime = 0f;
		this.killedOnChunk = null;
		this.touchedByAcid = false;
		this.touchedByLava = false;
		this.adrenaline = 0f;
		this.jumpFromPosition = Vector3.zero;
		this.resurrected = false;
		this.sprintingTimer = 0f;
		this.nitroFuel = 0f;
	}

	/// <summary>
	/// Clears the braking and recovery timers and both elasticity timers, so a repositioned avatar
	/// carries no bounce or brake state over from its old position.
	/// </summary>
	public void PositionWasResetted()
	{
		this.brakingDirection = 0f;
		this.brakingTime = 0f;
		this.hitRecoveryTime = 0f;
		this.verticalElasticityTime = 0f;
		this.verticalElasticityTime2 = 0f;
	}

	/// <summary>
	/// Runs once per frame. Hit flags whose stamp differs from updateFrame are dropped: an
	/// AcceleratorHit made while updateFrame is 10 survives an UpdateFlags at frame 10 but is
	/// cleared at frame 11 unless AcceleratorHitHandled ran first. versusEndHit has no stamp and is
	/// not cleared here.
	/// </summary>
	public void UpdateFlags(float deltaTime)
	{
		if (this.updateFrame != this.acceleratorHitUpdateFrame)
		{
			this.acceleratorHit = false;
		}
		if (this.updateFrame != this.warpHitUpdateFrame)
		{
			this.warpHit = false;
		}
		if (this.updateFrame != this.railHitUpdateFrame)
		{
			this.railHit = false;
		}
		if (this.updateFrame != this.vehicleHitUpdateFrame)
		{
			this.vehicleHit = false;
			// The vehicle reference is dropped with the flag, but vehicleHitVehicleType keeps its
			// last value.
			this.vehicleHitVehicle = null;
		}
		if (this.updateFrame != this.portalEnterHitUpdateFrame)
		{
			this.portalEnterHit = false;
		}
		if (this.updateFrame != this.portalExitHitUpdateFrame)
		{
			this.portalExitHit = false;
		}
		if (this.updateFrame != this.smackedNpcUpdateFrame)
		{
			this.smackedNpc = false;
		}
		// Decays toward zero at 2 units per second, so a side impact speed of 1 fades out in 0.5
		// s.
		this.sideImpactSpeed = Mathf.MoveTowards(this.sideImpactSpeed, 0f, 2f * deltaTime);
		// Touching the floor resets the current air time; collectedAirTime keeps the running
		// total.
		if (this.physics.IsOnFloor())
		{
			this.lastOnFloorTime = Time.time;
			this.lastOnFloorChunk = this.physics.lastChunkBelowHitInfo.chunk;
			this.UpdateElasticityTime(this.physics.velocity, true, deltaTime);
			this.airTime = 0f;
			this.airTimePartial = 0f;
		}
		else
		{
			this.UpdateElasticityTime(this.physics.velocity, false, deltaTime);
			if (this.avatar.Alive)
			{
				this.collectedAirTime += deltaTime;
				this.airTime += deltaTime;
				this.airTimePartial += deltaTime;
				// airTimePartial is reset only inside the dispatch, and only for the player, so
				// for other avatars this check passes on every frame after the first second, with
				// no effect.
				if (this.airTimePartial > 1f)
				{
					this.DispatchAirTimeEvent();
				}
			}
		}
		// Counts consecutive time below the minimum forward speed; any frame at or above that
		// speed restarts the count.
		if (this.physics.GetSpeedForward() < this.physics.GetMinSpeed())
		{
			this.timeBelowMinSpeed += deltaTime;
		}
		else
		{
			this.timeBelowMinSpeed = 0f;
		}
		if (this.avatar.Alive)
		{
			this.lifeTime += deltaTime;
			this.aliveTime += deltaTime;
			this.aliveTimePartial += deltaTime;
			if (this.aliveTimePartial > 1f)
			{
				this.DispatchTimeAliveEvent();
			}
		}
		if (this.avatar.Sprinting)
		{
			this.lastSprintTime = Time.time;
			this.collectedSprintingTime += deltaTime;
		}
		// These timers are not clamped and keep falling below zero; a positive value means time
		// still remaining.
		this.hitRecoveryTime -= deltaTime;
		this.damageInvulnerabilityTime -= deltaTime;
		this.sideImpactInvulnerabilityTime -= deltaTime;
		// Ends the coin combo once a full second passes without coins; with the last coin at 12.0
		// s, the combo ends on the first frame at or after 13.0 s.
		if (this.collectedCoinsCombo > 0 && Time.time - this.lastCollectedCoinsTime >= 1f)
		{
			this.collectedCoinsCombo = 0;
		}
	}

	/// <summary>
	/// Falling in the air raises verticalElasticityTime to the larger of its current value and the
	/// fall speed over 40, clamped to 0..1: a fall at 20 gives 0.5, and a fall at 60 gives 1.
	/// Rising in the air zeroes it. On the floor it decays at 3 per second, so 1 reaches 0 in about
	/// 0.33 s. verticalElasticityTime2 is only decayed here, at the same rate, whether on the floor
	/// or not.
	/// </summary>
	private void UpdateElasticityTime(Vector3 avatarVelocity, bool avatarOnFloor, float deltaTime)
	{
		if (!avatarOnFloor)
		{
			if (avatarVelocity.y < 0f)
			{
				this.verticalElasticityTime = Mathf.Max(this.verticalElasticityTime, Mathf.Clamp(-avatarVelocity.y / 40f, 0f, 1f));
			}
			else
			{
				this.verticalElasticityTime = 0f;
			}
		}
		else if (this.verticalElasticityTime > 0f)
		{
			this.verticalElasticityTime -= deltaTime * 3f;
			if (this.verticalElasticityTime < 0f)
			{
				this.verticalElasticityTime = 0f;
			}
		}
		if (this.verticalElasticityTime2 > 0f)
		{
			this.verticalElasticityTime2 -= deltaTime * 3f;
			if (this.verticalElasticityTime2 < 0f)
			{
				this.verticalElasticityTime2 = 0f;
			}
		}
	}

	/// <summary>
	/// Stores the accelerator parameters for the consumer to read. They stay set after the flag
	/// clears; only acceleratorHit marks them as fresh.
	/// </summary>
	public void AcceleratorHit(float duration, float velocityMultiplier, float accelerationMultiplier, float gravityMultiplier, bool useNewRotation, Quaternion newRotation)
	{
		this.acceleratorHit = true;
		this.acceleratorHitUpdateFrame = this.updateFrame;
		this.acceleratorHitDuration = duration;
		this.acceleratorHitVelocityMultiplier = velocityMultiplier;
		this.acceleratorHitAccelerationMultiplier = accelerationMultiplier;
		this.acceleratorHitGravityMultiplier = gravityMultiplier;
		this.acceleratorHitUseNewRotation = useNewRotation;
		this.acceleratorHitNewRotation = newRotation;
	}

	public void AcceleratorHitHandled()
	{
		this.acceleratorHit = false;
	}

	public void WarpHit(float duration, float speed, bool consumeEarlyStart)
	{
		this.warpHit = true;
		this.warpHitUpdateFrame = this.updateFrame;
		this.warpHitDuration = duration;
		this.warpHitSpeed = speed;
		this.warpHitConsumeEarlyStart = consumeEarlyStart;
	}

	public void WarpHitHandled()
	{
		this.warpHit = false;
	}

	/// <summary>
	/// Caches the rail transform and spline together with the spline length, the distance from the
	/// contact point and half the mesh size, so readers need not query the rail again. rail must be
	/// non-null.
	/// </summary>
	public void RailHit(RailNew rail)
	{
		this.railHit = true;
		this.railHitUpdateFrame = this.updateFrame;
		this.railTransform = rail.transform;
		this.railHitSpline = rail.spline;
		this.railHitTotalDistance = rail.spline.CalculateLength();
		this.railHitDisFromMountPoint = rail.GetDistanceFromContactPoint();
		this.railHitRailMeshSizeDiv2 = rail.GetMeshSize() / 2f;
	}

	public void RailHitHandled()
	{
		this.railHit = false;
	}

	/// <summary>
	/// Keeps the vehicle itself; the overload below records only the type, with a null reference,
	/// for hits that have no Vehicle object.
	/// </summary>
	public void VehicleHit(Vehicle vehicle)
	{
		this.vehicleHit = true;
		this.vehicleHitUpdateFrame = this.updateFrame;
		this.vehicleHitVehicle = vehicle;
		this.vehicleHitVehicleType = vehicle.vehicleType;
	}

	public void VehicleHit(VehicleType vehicleType)
	{
		this.vehicleHit = true;
		this.vehicleHitUpdateFrame = this.updateFrame;
		this.vehicleHitVehicle = null;
		this.vehicleHitVehicleType = vehicleType;
	}

	public void VehicleHitHandled()
	{
		this.vehicleHit = false;
	}

	/// <summary>
	/// Also sets the gold-world flags on both mission managers. PortalExitHit clears them; neither
	/// Reset nor UpdateFlags touches them.
	/// </summary>
	public void PortalEnterHit()
	{
		MissionAchieveManager.IsGoldWorld = true;
		MissionMonthDayManager.isGoldWorld = true;
		this.portalEnterHit = true;
		this.portalEnterHitUpdateFrame = this.updateFrame;
	}

	public void PortalEnterHitHandled()
	{
		this.portalEnterHit = false;
	}

	public void PortalExitHit()
	{
		MissionAchieveManager.IsGoldWorld = false;
		MissionMonthDayManager.isGoldWorld = false;
		this.portalExitHit = true;
		this.portalExitHitUpdateFrame = this.updateFrame;
	}

	public void PortalExitHitHandled()
	{
		this.portalExitHit = false;
	}

	/// <summary>
	/// The race time is captured only on the first call, until VersusEndHitHandled or Reset clears
	/// the flag; a RaceTime of 63.25 stores 63250. Any active weather is stopped on every call.
	/// </summary>
	public void VersusEndHit()
	{
		if (!this.versusEndHit)
		{
			this.versusEndHit = true;
			this.versusEndHitRaceTimeMs = (int)(GameLogic.RaceTime * 1000f);
		}
		Weather activeWeather = MonoBehaviorSingleton<WeatherManager>.Instance.ActiveWeather;
		if (activeWeather != null)
		{
			activeWeather.StopWeather();
		}
	}

	public void VersusEndHitHandled()
	{
		this.versusEndHit = false;
	}

	/// <summary>
	/// Sends the whole seconds of total air time plus the rounded unsent part, then zeros the part;
	/// airTime 3.4 with airTimePartial 1.2 sends 3 and 1. Non-player avatars send nothing and keep
	/// their partial value.
	/// </summary>
	public void DispatchAirTimeEvent()
	{
		if (this.avatar.IsPlayer && this.airTime > 1f)
		{
			MissionEventFactory.DispatchMissionTimeEvent("airtime", (int)this.airTime, Mathf.RoundToInt(this.airTimePartial));
			this.airTimePartial = 0f;
		}
	}

	/// <summary>
	/// Follows the same pattern as DispatchAirTimeEvent, for alive time.
	/// </summary>
	public void DispatchTimeAliveEvent()
	{
		if (this.avatar.IsPlayer && this.aliveTime > 1f)
		{
			MissionEventFactory.DispatchMissionTimeEvent("survivetime", (int)this.aliveTime, Mathf.RoundToInt(this.aliveTimePartial));
			this.aliveTimePartial = 0f;
		}
	}

	/// <summary>
	/// Follows the same pattern for adrenaline time; UpdateFlags does not call it, and nothing in
	/// this class advances adrenalineTime.
	/// </summary>
	public void DispatchAdrenalineTimeEvent()
	{
		if (this.avatar.IsPlayer && this.adrenalineTime > 1f)
		{
			MissionEventFactory.DispatchMissionTimeEvent("adrenalinetime", (int)this.adrenalineTime, Mathf.RoundToInt(this.adrenalineTimePartial));
			this.adrenalineTimePartial = 0f;
		}
	}

	public void SmackedNpc(float smackDirection)
	{
		this.smackedNpc = true;
		this.smackedNpcUpdateFrame = this.updateFrame;
		this.smackedNpcDirection = smackDirection;
	}

	/// <summary>
	/// Only raises the remaining invulnerability and never shortens it: with 0.5 s left, a request
	/// for 0.3 s leaves 0.5 s.
	/// </summary>
	public void SetDamageInvulnerabilityTime(float time)
	{
		if (this.damageInvulnerabilityTime < time)
		{
			this.damageInvulnerabilityTime = time;
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Copies this run's counters into MissionAchieveManager statics. Fields assigned with =
	/// replace the stored value, while += fields add to it, so calling this twice without a Reset
	/// in between adds the same counts twice.
	/// </summary>
	public void SaveflagsData()
	{
		MissionAchieveManager.GetCoins = this.collectedCoins;
		MissionAchieveManager.GetCoinsLife = this.collectedCoinsLife;
		MissionAchieveManager.collectedCoinsComboAll += this.collectedCoinsCombo;
		MissionAchieveManager.collectedMysteryBoxesAll += this.collectedMysteryBoxes;
		MissionAchieveManager.CollectTreasuresAll += this.CollectTreasures;
		MissionAchieveManager.CollectTreasuresLife += this.CollectTreasuresLife;
		MissionAchieveManager.NearMissSlalom2 += this.NearMissSlalom2;
		MissionAchieveManager.NearMissSlalom = this.NearMissSlalom;
		MissionAchieveManager.NearMissSlalomLife = this.NearMissSlalomLife;
		MissionAchieveManager.TriggerTraps = this.TriggerTraps;
		MissionAchieveManager.TriggerTrapsLife = this.TriggerTrapsLife;
		MissionAchieveManager.TriggerTrapsAll += this.TriggerTrapsAll;
		// A run with no triggered traps counts as one more run without accidents.
		if (this.TriggerTraps == 0)
		{
			MissionAchieveManager.WithoutAccidents++;
		}
		MissionAchieveManager.GrabVehicles = this.GrabVehicles;
		MissionAchieveManager.GrabVehiclesLife = this.GrabVehiclesLife;
		MissionAchieveManager.GrabVehiclesAll += this.GrabVehiclesAll;
		MissionAchieveManager.DestroyTrapsOnSnowball = this.DestroyTrapsOnSnowball;
		MissionAchieveManager.DestroyTrapsOnSnowballAll += this.DestroyTrapsOnSnowballAll;
		MissionAchieveManager.DestroyTrapsOnSnowballLife = this.DestroyTrapsOnSnowballLife;
		MissionAchieveManager.collectedAirTime += this.collectedAirTime;
		MissionAchieveManager.RideSnowmobileAll += this.RideSnowmobileAll;
		MissionAchieveManager.RideSnowmobilePenguinAll += this.RideSnowmobilePenguinAll;
		MissionAchieveManager.SurviveMeteorShower1All += this.SurviveMeteorShower1All;
		MissionAchieveManager.SurviveMeteorShower2All += this.SurviveMeteorShower2All;
		MissionAchieveManager.SurviveMeteorShower4All += this.SurviveMeteorShower4All;
		MissionAchieveManager.SurviveLightningStorm1All += this.SurviveLightningStorm1All;
		MissionAchieveManager.SurviveLightningStorm2All += this.SurviveLightningStorm2All;
		MissionAchieveManager.SurviveLightningStorm4All += this.SurviveLightningStorm4All;
		MissionAchieveManager.SurviveBlizzard1All += this.SurviveBlizzard1All;
		MissionAchieveManager.SurviveBlizzard2All += this.SurviveBlizzard2All;
		MissionAchieveManager.SurviveBlizzard4All += this.SurviveBlizzard4All;
		MissionAchieveManager.GetJetpackAll += this.GetJetpackAll;
		MissionAchieveManager.RideSnowballFrostieAll += this.RideSnowballFrostieAll;
		MissionAchieveManager.FlyBirdAll += this.FlyBirdAll;
		// The score goes into the current difficulty's slot only outside versus modes; any other
		// difficulty leaves all three slots untouched.
		if (!GameModeManager.IsAnyVersusMode())
		{
			if (LevelStartPreferences.Difficulty == DifficultyType.Normal)
			{
				MissionAchieveManager.NormalScore = this.score;
			}
			else if (LevelStartPreferences.Difficulty == DifficultyType.Hard)
			{
				MissionAchieveManager.HardScore = this.score;
			}
			else if (LevelStartPreferences.Difficulty == DifficultyType.Nightmare)
			{
				MissionAchieveManager.NightmareScore = this.score;
			}
		}
		MissionAchieveManager.CollectSkulliesTreasureCaveAll += this.CollectSkulliesTreasureCaveAll;
		MissionAchieveManager.JetpackRefill += this.JetpackRefill;
		MissionAchieveManager.UseShieldAll += this.UseShieldAll;
		MissionAchieveManager.CatchLivesAll += this.CatchLivesAll;
		MissionAchieveManager.UseResurrectAll += this.UseResurrectAll;
		MissionAchieveManager.GetFruitsAll += this.GetFruitsAll;
		MissionAchieveManager.GetCakesAll += this.GetCakesAll;
		MissionAchieveManager.CollectSkulliesOnAirAll += this.CollectSkulliesOnAirAll;
		MissionAchieveManager.ActionStompAll += this.ActionStompAll;
		MissionAchieveManager.CJGetScoresAll += this.score;
		MissionAchieveManager.CJGetCoinssAll += this.collectedCoins;
		Debug.Log("Save Data");
	}

	/// <summary>
	/// Subscribes through the avatar returned by CharHelper.GetAvatar(), not through the avatar
	/// field, so that avatar must exist when Start runs.
	/// </summary>
	private void Start()
	{
		CharHelper.GetAvatar().physics.GetInNewRoadHandler += new AvatarPhysics.GetInNewRoad(this.RememberData);
	}

	/// <summary>
	/// Snapshots the score, the time totals and the race clock each time the avatar enters a new
	/// road.
	/// </summary>
	private void RememberData()
	{
		this.scoreTemp = this.score;
		this.collectedAirTimeTemp = this.collectedAirTime;
		this.collectedSnowBallTimeTemp = this.collectedSnowBallTime;
		this.collectedSnowMobileTimeTemp = this.collectedSnowMobileTime;
		this.collectedSprintingTimeTemp = this.collectedSprintingTime;
		this.totalRaceTimeTemp = GameLogic.RaceTime;
	}

	/// <summary>
	/// Rolls score, air time, snowmobile time, sprint time and GameLogic.RaceTime back to the last
	/// RememberData snapshot.
	/// </summary>
	public void RefreshData()
	{
		this.score = this.scoreTemp;
		this.collectedAirTime = this.collectedAirTimeTemp;
		this.collectedSnowMobileTime = this.collectedSnowMobileTimeTemp;
		this.collectedSprintingTime = this.collectedSprintingTimeTemp;
		GameLogic.RaceTime = this.totalRaceTimeTemp;
	}

	public const float COLLECT_COINS_BONUS_TIME = 1f;

	public const int DISPATCH_TIME_EVENTS_TIME = 1;

	public const float MAX_NITRO_FUEL = 100f;

	[HideInInspector]
	public Avatar avatar;

	[HideInInspector]
	public AvatarPhysics physics;

	public int maxDismemberment;

	public float deathCamVerticalInitialDistance;

	/// <summary>
	/// travelledDistance is cleared only on a new game; the other distances and all Partial fields
	/// are cleared on every Reset.
	/// </summary>
	public float travelledDistance;

	public float travelledDistancePartial;

	public float travelledDistanceSinceLastAccident;

	public float travelledDistanceSinceLastAccidentPartial;

	public float sprintingDistance;

	public float sprintingDistancePartial;

	public float vehicleDistance;

	public float vehicleDistancePartial;

	public float warpDistance;

	public float warpDistancePartial;

	public float grindDistance;

	public float grindDistancePartial;

	public float reaperCloseDistance;

	public float reaperCloseDistancePartial;

	public int collectedCoins;

	public int collectedCoinstest;

	public int collectedCoinsLife;

	public int tttttttttttttttttttttttLife;

	public int ttttttttttttttttttttttt;

	public int tttttttttttttttttttttttAll;

	public int ActionStompAll;

	public int CollectSkulliesOnAirAll;

	public int GetCakesAll;

	public int GetFruitsAll;

	public int UseResurrectAll;

	public int CatchLivesAll;

	public int UseShieldAll;

	public int JetpackRefill;

	public int CollectSkulliesTreasureCaveAll;

	public int NormalScore;

	public int HardScore;

	public int NightmareScore;

	public int FlyBirdAll;

	public int RideSnowballFrostieAll;

	public int GetJetpackAll;

	public int RideSnowmobileAll;

	public int RideSnowmobilePenguinAll;

	public int SurviveMeteorShower1All;

	public int SurviveMeteorShower2All;

	public int SurviveMeteorShower4All;

	public int SurviveLightningStorm1All;

	public int SurviveLightningStorm2All;

	public int SurviveLightningStorm4All;

	public int SurviveBlizzard1All;

	public int SurviveBlizzard2All;

	public int SurviveBlizzard4All;

	public int DestroyTrapsOnSnowball;

	public int DestroyTrapsOnSnowballAll;

	public int DestroyTrapsOnSnowballLife;

	public int GrabVehicles;

	public int GrabVehiclesAll;

	public int GrabVehiclesLife;

	public int TriggerTraps;

	public int TriggerTrapsAll;

	public int TriggerTrapsLife;

	public int CollectTreasures;

	public int CollectTreasuresLife;

	public int collectedFood;

	public int NearMissSlalom2;

	public int NearMissSlalom;

	public int NearMissSlalomLife;

	public int collectedMysteryBoxes;

	public int collectedLifes;

	public int collectedShields;

	public int collectedBucks;

	public int collectedPenguins;

	public int collectedEskimoSpear;

	public float collectedSprintingTime;

	public float collectedSnowBallTime;

	public float collectedSnowMobileTime;

	public float collectedJetPackBombTime;

	public float collectedAirTime;

	/// <summary>
	/// Time of the last coin pickup, compared with Time.time in UpdateFlags to end
	/// collectedCoinsCombo.
	/// </summary>
	public float lastCollectedCoinsTime;

	public int collectedCoinsCombo;

	public int collectedCoinsPortal;

	/// <summary>
	/// These counts are cleared by Reset on a new game or a new life, and by Resurrected.
	/// </summary>
	public int usedShieldsSinceLastDead;

	public int usedSafetySpringsSinceLastDead;

	public int usedLuckyBreaksSinceLastDead;

	public float acceleratorTime;

	public Vector3 ragdollImpactForce;

	public Vector3 ragdollImpactAngularVelocity;

	public float warpTime;

	public float portalTime;

	public bool exitWarp;

	public float verticalElasticityTime;

	public float verticalElasticityTime2;

	public float sideImpactSpeed;

	public float floorImpactSpeed;

	public float sideImpactInvulnerabilityTime;

	/// <summary>
	/// Air time of the current jump, reset on touching the floor; the Partial field holds time not
	/// yet sent in a mission event.
	/// </summary>
	public float airTime;

	public float airTimePartial;

	/// <summary>
	/// aliveTime is cleared only on a new game, while lifeTime is cleared on every Reset.
	/// </summary>
	public float aliveTime;

	public float aliveTimePartial;

	public float lifeTime;

	public float timeBelowMinSpeed;

	public float adrenalineTime;

	public float adrenalineTimePartial;

	public int score;

	public int health;

	/// <summary>
	/// Reset sets this back to AvatarDeathType.None.
	/// </summary>
	public AvatarDeathType deathType;

	public float brakingTime;

	public float brakingDirection;

	public float lastOnFloorTime;

	public TrackChunk lastOnFloorChunk;

	public Item lastItemHit;

	public float lastItemHitTime;

	public float hitRecoveryTime;

	public float hitWallStateTime;

	public float hitWallBounceDirection;

	public float lastJumpStartButtonPressedTime;

	public float damageInvulnerabilityTime;

	public float deadTime;

	public float lastSprintTime;

	/// <summary>
	/// Neutral 1 by default and after every Reset.
	/// </summary>
	public float maxSpeedMultiplier = 1f;

	public float accelerationMultiplier = 1f;

	public float gravityMultiplier = 1f;

	public Vector3 jumpFromPosition;

	public TrackChunk killedOnChunk;

	public bool useSafetySpring;

	public bool touchedByLava;

	public bool touchedByAcid;

	public float adrenaline;

	public bool resurrected;

	/// <summary>
	/// Frame stamp that each XHit method copies into its own UpdateFrame field; it is only read in
	/// this class.
	/// </summary>
	public int updateFrame;

	public float sprintingTimer;

	public float nitroFuel;

	public int numberOfUsedResurrects;

	public int collectedCoinsTemp;

	public int collectedFoodTemp;

	/// <summary>
	/// Written by RememberData and read back by RefreshData.
	/// </summary>
	public int scoreTemp;

	public int collectedEskimoSpearTemp;

	public int collectedPenguinsTemp;

	public float collectedAirTimeTemp;

	public float collectedSnowBallTimeTemp;

	public float collectedSnowMobileTimeTemp;

	public float collectedSprintingTimeTemp;

	public float totalRaceTimeTemp;

	/// <summary>
	/// Set by AcceleratorHit; cleared by AcceleratorHitHandled or by the next UpdateFlags at a new
	/// updateFrame.
	/// </summary>
	public bool acceleratorHit;

	public int acceleratorHitUpdateFrame;

	public float acceleratorHitDuration;

	public float acceleratorHitVelocityMultiplier;

	public float acceleratorHitAccelerationMultiplier;

	public float acceleratorHitGravityMultiplier;

	public bool acceleratorHitUseNewRotation;

	public Quaternion acceleratorHitNewRotation;

	public bool warpHit;

	public int warpHitUpdateFrame;

	public float warpHitDuration;

	public float warpHitSpeed;

	public bool warpHitConsumeEarlyStart;

	public bool railHit;

	public int railHitUpdateFrame;

	public Transform railTransform;

	public Spline railHitSpline;

	public float railHitTotalDistance;

	public float railHitDisFromMountPoint;

	public float railHitRailMeshSizeDiv2;

	public bool vehicleHit;

	public int vehicleHitUpdateFrame;

	public Vehicle vehicleHitVehicle;

	public VehicleType vehicleHitVehicleType;

	public bool portalEnterHit;

	public int portalEnterHitUpdateFrame;

	public bool portalExitHit;

	public int portalExitHitUpdateFrame;

	/// <summary>
	/// Unlike the other hit flags, this has no frame stamp and stays set until VersusEndHitHandled
	/// or Reset.
	/// </summary>
	public bool versusEndHit;

	/// <summary>
	/// Race time times 1000, truncated toward zero by the int cast.
	/// </summary>
	public int versusEndHitRaceTimeMs;

	public bool smackedNpc;

	public int smackedNpcUpdateFrame;

	public float smackedNpcDirection;
}
