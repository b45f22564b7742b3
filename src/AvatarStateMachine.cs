using UnityEngine;

/// <summary>
/// The avatar's current action (ActionCode) and how long it has been in it. Each fixed step it
/// takes the hits that AvatarFlags raised (vehicle, warp, rail, accelerator, portal) and the input,
/// moves on to the next action, and moves the avatar through AvatarPhysics at the speed the action
/// asks for. On foot, on the snowball and on the snowmobile the avatar slides, brakes, jumps, double
/// jumps and stomps; the jetpack lifts while jump is held; the bird climbs while brake is held.
/// On the ground the snowball is the sprint. Ridden vehicles burn fuel where the game mode says
/// so, and are dropped when empty or on UseVehicle. A dead avatar stays in its dead action until
/// RESPAWNING revives it. The player's sliding, jump and brake sounds play as the actions start,
/// and each vehicle's as it is taken and while it is ridden.
/// </summary>
public class AvatarStateMachine : MonoBehaviour
{
	private class AvatarAction : IAction
	{
		public ActionCode Code { get; set; }
	}

	private enum Phase
	{
		Ground,
		Air,
		Jump,
		DoubleJump,
		Brake
	}

	// Codes of each way of riding, in Phase order.
	private static readonly ActionCode[] FootCodes = { ActionCode.SLIDING, ActionCode.ON_AIR, ActionCode.JUMPING, ActionCode.DOUBLE_JUMPING, ActionCode.BRAKING };

	// On the ground the snowball (the Hud's spurt) is the sprint.
	private static readonly ActionCode[] SnowballCodes = { ActionCode.SPRINTING, ActionCode.SNOWBALL_ON_AIR, ActionCode.SNOWBALL_JUMPING, ActionCode.SNOWBALL_JUMPING, ActionCode.SPRINTING };

	private static readonly ActionCode[] SnowmobileCodes = { ActionCode.SNOWMOBILE_SLIDING, ActionCode.SNOWMOBILE_ON_AIR, ActionCode.SNOWMOBILE_JUMPING, ActionCode.SNOWMOBILE_DOUBLE_JUMPING, ActionCode.SNOWMOBILE_BRAKING };

	/// <summary>
	/// Seconds of the actions that only play out.
	/// </summary>
	public float respawnDuration = 1f;

	public float portalDuration = 1f;

	public float equipDuration = 0.3f;

	/// <summary>
	/// Fuel a ridden vehicle burns per second.
	/// </summary>
	public float fuelPerSecond = 10f;

	public float jetpackLiftSpeed = 8f;

	public float birdClimbSpeed = 5f;

	public float birdGlideSpeed = 2f;

	public float stompSpeed = 30f;

	/// <summary>
	/// The snowball's speed: the sprint is faster than sliding.
	/// </summary>
	public float sprintSpeed = 45f;

	private Avatar avatar;

	private AvatarAction current = new AvatarAction { Code = ActionCode.NONE };

	private float actionTime;

	private float actionDuration;

	private float grindLeft;

	public void InitStateMachine()
	{
		avatar = GetComponent<Avatar>();
		SwitchTo(ActionCode.SLIDING);
	}

	public ActionCode GetCurrentState()
	{
		return current.Code;
	}

	public float GetCurrentActionTime()
	{
		return actionTime;
	}

	public void SwitchTo(ActionCode code)
	{
		ActionCode previous = current.Code;
		Exit(previous);
		current = new AvatarAction { Code = code };
		actionTime = 0f;
		Enter(code);
		// The sliding sound loops while the avatar slides on the ground (again from the start of a
		// new run, which switches to the action it is in).
		if (avatar.IsPlayer && previous != ActionCode.NONE && (IsGroundCode(code) != IsGroundCode(previous) || code == previous))
		{
			MonoBehaviorSingleton<SoundManager>.Instance.StopFx(SndIdInGame.SND_SLIDING);
			if (IsGroundCode(code))
			{
				Play(SndIdInGame.SND_SLIDING);
			}
		}
		// Each vehicle's loop plays while the avatar rides it, and stops in any other action (the
		// bird's also the introduction's, at the run's start); the sprint's while it sprints.
		if (avatar.IsPlayer)
		{
			Loop(SndIdInGame.SND_VEHICLE_BIRD_LOOP, code == ActionCode.USING_BIRD);
			Loop(SndIdInGame.SND_VEHICLE_JETPACK_LOOP, code == ActionCode.USING_JETPACK || code == ActionCode.JETPACK);
			Loop(SndIdInGame.SND_VEHICLE_SNOWMOBILE_LOOP, System.Array.IndexOf(SnowmobileCodes, code) >= 0);
			Loop(SndIdInGame.SND_VEHICLE_SNOWBALL_ROLL, System.Array.IndexOf(SnowballCodes, code) >= 0);
			Loop(SndIdInGame.SND_SLIDING_SPRINT, code == ActionCode.SPRINTING);
		}
		AvatarChangeState changeEvent = new AvatarChangeState();
		changeEvent.CurrentState = current;
		GameEventDispatcher.Dispatch(this, changeEvent);
	}

	private void Enter(ActionCode code)
	{
		AvatarFlags flags = avatar.flags;
		switch (code)
		{
		case ActionCode.RESPAWNING:
			// Revives a dead avatar where it last stood on the track, cleared of the damaging item
			// that killed it.
			if (flags.health <= 0)
			{
				if (flags.lastItemHit != null && flags.lastItemHit.gameObject.layer == 15)
				{
					flags.lastItemHit.gameObject.SetActive(false);
				}
				flags.health = 100;
				flags.deathType = AvatarDeathType.None;
				flags.deadTime = 0f;
				avatar.Resurrected();
				avatar.ShowAvatar();
				avatar.physics.PlaceOnTrack();
				// Nor does it land on one: those within the stretch it rides while respawning go too.
				foreach (Item item in FindObjectsOfType(typeof(Item)))
				{
					if (item.gameObject.layer == 15 && Vector3.Distance(item.transform.position, avatar.trans.position) < avatar.physics.GetMinSpeed() * respawnDuration)
					{
						item.gameObject.SetActive(false);
					}
				}
				if (avatar.IsPlayer)
				{
					GameEventDispatcher.Dispatch(this, new GameEvent("PlayerRespawn"));
				}
			}
			break;
		case ActionCode.WARP:
			avatar.ReplaceAvatarWithBolt();
			avatar.physics.velocity = avatar.trans.forward * flags.warpHitSpeed;
			break;
		case ActionCode.ACCELERATOR:
			flags.maxSpeedMultiplier = flags.acceleratorHitVelocityMultiplier;
			flags.accelerationMultiplier = flags.acceleratorHitAccelerationMultiplier;
			flags.gravityMultiplier = flags.acceleratorHitGravityMultiplier;
			if (flags.acceleratorHitUseNewRotation)
			{
				avatar.trans.rotation = flags.acceleratorHitNewRotation;
			}
			avatar.physics.velocity = avatar.trans.forward * avatar.physics.GetMaxSpeed();
			break;
		case ActionCode.USING_BIRD:
			avatar.ActiveVehicle.positionYLocked = true;
			break;
		case ActionCode.DEAD:
		case ActionCode.DEAD_BY_FALL:
		case ActionCode.DEAD_BY_LAVA:
		case ActionCode.DEAD_BY_ACID:
			flags.deadTime = 0f;
			avatar.physics.velocity = Vector3.zero;
			break;
		}
	}

	private void Exit(ActionCode code)
	{
		AvatarFlags flags = avatar.flags;
		switch (code)
		{
		case ActionCode.WARP:
			avatar.RemoveBolt();
			break;
		case ActionCode.ACCELERATOR:
			flags.maxSpeedMultiplier = 1f;
			flags.accelerationMultiplier = 1f;
			flags.gravityMultiplier = 1f;
			break;
		}
	}

	public void UpdateStateMachine()
	{
		float deltaTime = Time.deltaTime;
		actionTime += deltaTime;
		AvatarFlags flags = avatar.flags;
		AvatarPhysics physics = avatar.physics;
		ActionCode code = current.Code;
		if (code >= ActionCode.DEAD)
		{
			flags.deadTime += deltaTime;
			return;
		}
		if (flags.health <= 0)
		{
			SwitchTo(GetDeadCode(flags.deathType));
			return;
		}
		switch (code)
		{
		case ActionCode.WAITING_VERSUS_START:
			physics.velocity = Vector3.zero;
			return;
		case ActionCode.VERSUS_FINISHED:
		case ActionCode.MOB_FINISHED:
			physics.Move(0f, true);
			return;
		}
		HandleHits(flags);
		UpdateAction(deltaTime);
	}

	private static ActionCode GetDeadCode(AvatarDeathType deathType)
	{
		switch (deathType)
		{
		case AvatarDeathType.FallIntoAbyss:
			return ActionCode.DEAD_BY_FALL;
		case AvatarDeathType.Lava:
			return ActionCode.DEAD_BY_LAVA;
		case AvatarDeathType.Acid:
			return ActionCode.DEAD_BY_ACID;
		default:
			return ActionCode.DEAD;
		}
	}

	private void HandleHits(AvatarFlags flags)
	{
		if (flags.vehicleHit)
		{
			VehicleType type = flags.vehicleHitVehicleType;
			flags.VehicleHitHandled();
			if (type != VehicleType.None)
			{
				avatar.EquipVehicle(type);
				CountVehicle(flags, type);
				SwitchTo(GetEquipCode(type));
			}
		}
		if (flags.warpHit)
		{
			actionDuration = flags.warpHitDuration;
			flags.WarpHitHandled();
			SwitchTo(ActionCode.WARP);
		}
		else if (flags.acceleratorHit)
		{
			actionDuration = flags.acceleratorHitDuration;
			flags.AcceleratorHitHandled();
			SwitchTo(ActionCode.ACCELERATOR);
		}
		else if (flags.railHit && avatar.ActiveVehicle == null)
		{
			grindLeft = flags.railHitTotalDistance - flags.railHitDisFromMountPoint;
			flags.RailHitHandled();
			SwitchTo(ActionCode.GRINDING);
		}
		else if (flags.portalEnterHit)
		{
			flags.PortalEnterHitHandled();
			SwitchTo(ActionCode.PORTAL_ENTER);
		}
		else if (flags.portalExitHit)
		{
			flags.PortalExitHitHandled();
			SwitchTo(ActionCode.PORTAL_EXIT);
		}
	}

	private void CountVehicle(AvatarFlags flags, VehicleType type)
	{
		flags.GrabVehicles++;
		flags.GrabVehiclesLife++;
		flags.GrabVehiclesAll++;
		switch (type)
		{
		case VehicleType.Jetpack:
		case VehicleType.JetpackBomb:
			flags.GetJetpackAll++;
			Play(SndIdInGame.SND_VEHICLE_JETPACK_PICKUP);
			break;
		case VehicleType.Snowmobile:
			flags.RideSnowmobileAll++;
			Play(SndIdInGame.SND_VEHICLE_SNOWMOBILE_START);
			break;
		case VehicleType.Snowball:
			flags.RideSnowballFrostieAll++;
			Play(SndIdInGame.SND_VEHICLE_SNOWBALL_PICKUP);
			break;
		case VehicleType.Bird:
			flags.FlyBirdAll++;
			break;
		}
	}

	private ActionCode GetEquipCode(VehicleType type)
	{
		bool jetpack = type == VehicleType.Jetpack || type == VehicleType.JetpackBomb;
		switch (avatar.ActiveVehicleType)
		{
		case VehicleType.Jetpack:
		case VehicleType.JetpackBomb:
			return ActionCode.EQUIP_JETPACK;
		case VehicleType.Bird:
			return ActionCode.EQUIP_BIRD;
		case VehicleType.Snowball:
			return jetpack ? ActionCode.SNOWBALL_EQUIP_JETPACK : GetRideCode(Phase.Ground);
		case VehicleType.Snowmobile:
			return jetpack ? ActionCode.SNOWMOBILE_EQUIP_JETPACK : GetRideCode(Phase.Ground);
		default:
			return GetRideCode(Phase.Ground);
		}
	}

	/// <summary>
	/// The action for a phase of riding what the avatar rides now.
	/// </summary>
	private ActionCode GetRideCode(Phase phase)
	{
		switch (avatar.ActiveVehicleType)
		{
		case VehicleType.Jetpack:
		case VehicleType.JetpackBomb:
			return ActionCode.USING_JETPACK;
		case VehicleType.Bird:
			return ActionCode.USING_BIRD;
		case VehicleType.Snowball:
			return SnowballCodes[(int)phase];
		case VehicleType.Snowmobile:
			return SnowmobileCodes[(int)phase];
		default:
			return FootCodes[(int)phase];
		}
	}

	private ActionCode GetFloorCode()
	{
		return GetRideCode(avatar.physics.IsOnFloor() ? Phase.Ground : Phase.Air);
	}

	private static bool IsGroundCode(ActionCode code)
	{
		switch (code)
		{
		case ActionCode.SLIDING:
		case ActionCode.SPRINTING:
		case ActionCode.BRAKING:
		case ActionCode.SLALOMING:
		case ActionCode.HIT_WALL:
		case ActionCode.SIDE_IMPACT:
		case ActionCode.WATER_SKIPPING:
		case ActionCode.SAFETY_SPRING:
		case ActionCode.SNOWBALL_SLIDING:
		case ActionCode.SNOWMOBILE_SLIDING:
		case ActionCode.SNOWMOBILE_BRAKING:
		case ActionCode.SNOWMOBILE_SIDE_IMPACT:
			return true;
		default:
			return false;
		}
	}

	private static bool IsBrakeCode(ActionCode code)
	{
		return code == ActionCode.BRAKING || code == ActionCode.SLALOMING || code == ActionCode.SNOWMOBILE_BRAKING;
	}

	private void UpdateAction(float deltaTime)
	{
		AvatarPhysics physics = avatar.physics;
		AvatarInput input = avatar.avatarInput;
		ActionCode code = current.Code;
		switch (code)
		{
		case ActionCode.RESPAWNING:
		case ActionCode.PORTAL_ENTER:
		case ActionCode.PORTAL_EXIT:
			physics.Move(physics.GetMinSpeed(), true);
			if (actionTime >= ((code == ActionCode.RESPAWNING) ? respawnDuration : portalDuration))
			{
				SwitchTo(GetFloorCode());
			}
			return;
		case ActionCode.SLIDING_VEHICLE_SWITCH:
			SwitchTo(GetFloorCode());
			return;
		case ActionCode.WARP:
			physics.Jump(0f);
			physics.Move(avatar.flags.warpHitSpeed, false);
			if (actionTime >= actionDuration)
			{
				SwitchTo(GetFloorCode());
			}
			return;
		case ActionCode.ACCELERATOR:
			physics.Move(physics.GetMaxSpeed(), true);
			if (actionTime >= actionDuration)
			{
				SwitchTo(GetFloorCode());
			}
			return;
		case ActionCode.GRINDING:
			physics.Jump(0f);
			physics.Move(physics.GetSpeedForward(), false);
			grindLeft -= physics.GetSpeedForward() * deltaTime;
			if (input.JumpDown)
			{
				physics.Jump(physics.jumpSpeed);
				SwitchTo(ActionCode.GRINDING_JUMPING);
				Report(MissionEvent.ACTION_JUMP, SndIdInGame.SND_JUMP);
			}
			else if (grindLeft <= 0f)
			{
				SwitchTo(ActionCode.ON_AIR);
			}
			return;
		case ActionCode.EQUIP_JETPACK:
		case ActionCode.SNOWBALL_EQUIP_JETPACK:
		case ActionCode.SNOWMOBILE_EQUIP_JETPACK:
		case ActionCode.UNEQUIP_JETPACK:
		case ActionCode.EQUIP_BIRD:
			physics.Move(physics.GetMaxSpeed(), true);
			if (actionTime >= equipDuration)
			{
				SwitchTo(GetFloorCode());
			}
			return;
		case ActionCode.USING_JETPACK:
		case ActionCode.JETPACK:
			UpdateJetpack(deltaTime);
			return;
		case ActionCode.USING_BIRD:
			UpdateBird(deltaTime);
			return;
		}
		UpdateRiding(deltaTime);
	}

	/// <summary>
	/// Burns fuel in the game modes where vehicles consume it; an empty vehicle, or a UseVehicle
	/// command, drops it. Returns true when dropped.
	/// </summary>
	private bool UpdateVehicle(Vehicle vehicle, float deltaTime)
	{
		if (GameModeManager.VehiclesConsumeFuel())
		{
			vehicle.fuel = Mathf.Max(0f, vehicle.fuel - fuelPerSecond * deltaTime);
		}
		switch (vehicle.vehicleType)
		{
		case VehicleType.Snowball:
			avatar.flags.collectedSnowBallTime += deltaTime;
			if (avatar.IsPlayer)
			{
				MissionMonthDayManager.Snowball_Time += deltaTime;
				MissionMonthDayManager.Instance.ShowChange("Snowball_Time");
				if (current.Code == ActionCode.SPRINTING)
				{
					MissionMonthDayManager.Sprint_Time += deltaTime;
					MissionMonthDayManager.Instance.ShowChange("Sprint_Time");
				}
				MissionMonthDayManager.SaveData();
			}
			break;
		case VehicleType.Snowmobile:
			avatar.flags.collectedSnowMobileTime += deltaTime;
			if (avatar.IsPlayer)
			{
				MissionMonthDayManager.Car_Time += deltaTime;
				MissionMonthDayManager.Instance.ShowChange("Car_Time");
				MissionMonthDayManager.SaveData();
			}
			break;
		case VehicleType.JetpackBomb:
			avatar.flags.collectedJetPackBombTime += deltaTime;
			break;
		}
		if (vehicle.HasFuel && !avatar.avatarInput.UseVehicle)
		{
			return false;
		}
		if (vehicle.vehicleType == VehicleType.Jetpack)
		{
			avatar.UnequipJetpack();
			SwitchTo(ActionCode.UNEQUIP_JETPACK);
		}
		else
		{
			avatar.UnequipVehicle();
			SwitchTo(GetFloorCode());
		}
		return true;
	}

	private void UpdateJetpack(float deltaTime)
	{
		AvatarPhysics physics = avatar.physics;
		bool lift = avatar.avatarInput.Jump;
		if (!UpdateVehicle(avatar.ActiveVehicle, deltaTime) && lift)
		{
			physics.Jump(jetpackLiftSpeed);
		}
		physics.Move(physics.GetMaxSpeed(), !lift);
	}

	/// <summary>
	/// The bird holds its height while its position is locked, climbs while brake is held, and
	/// glides down once unlocked.
	/// </summary>
	private void UpdateBird(float deltaTime)
	{
		AvatarPhysics physics = avatar.physics;
		Vehicle bird = avatar.ActiveVehicle;
		if (UpdateVehicle(bird, deltaTime))
		{
			physics.Move(physics.GetMaxSpeed(), true);
			return;
		}
		if (avatar.avatarInput.Brake)
		{
			physics.Jump(birdClimbSpeed);
			bird.positionYLocked = true;
		}
		else
		{
			physics.Jump(bird.positionYLocked ? 0f : -birdGlideSpeed);
		}
		physics.Move(physics.GetMaxSpeed(), false);
	}

	/// <summary>
	/// On foot, on the snowball or on the snowmobile.
	/// </summary>
	private void UpdateRiding(float deltaTime)
	{
		AvatarPhysics physics = avatar.physics;
		AvatarInput input = avatar.avatarInput;
		Vehicle vehicle = avatar.ActiveVehicle;
		if (vehicle != null && UpdateVehicle(vehicle, deltaTime))
		{
			physics.Move(physics.GetMaxSpeed(), true);
			return;
		}
		ActionCode code = current.Code;
		if (physics.IsOnFloor())
		{
			if (input.JumpDown)
			{
				physics.Jump(physics.jumpSpeed);
				SwitchTo(GetRideCode(Phase.Jump));
				Report(MissionEvent.ACTION_JUMP, SndIdInGame.SND_JUMP);
			}
			else if (input.Brake)
			{
				ActionCode brakeCode = (vehicle == null && input.BrakeSlalom) ? ActionCode.SLALOMING : GetRideCode(Phase.Brake);
				if (brakeCode != code)
				{
					if (!IsBrakeCode(code))
					{
						Play(SndIdInGame.SND_BRAKE);
					}
					SwitchTo(brakeCode);
					if (brakeCode == ActionCode.SLALOMING)
					{
						Report(MissionEvent.ACTION_SLALOM);
					}
				}
			}
			else if (code != GetRideCode(Phase.Ground))
			{
				SwitchTo(GetRideCode(Phase.Ground));
			}
		}
		else if (input.JumpDown && GetRideCode(Phase.DoubleJump) != GetRideCode(Phase.Jump) && (code == GetRideCode(Phase.Jump) || code == GetRideCode(Phase.Air) || code == ActionCode.GRINDING_JUMPING))
		{
			physics.Jump(physics.jumpSpeed);
			SwitchTo(GetRideCode(Phase.DoubleJump));
			Report(MissionEvent.ACTION_DOUBLEJUMP, SndIdInGame.SND_DOUBLE_JUMP);
		}
		else if (input.Swipe && vehicle == null && code != ActionCode.STOMPING)
		{
			physics.Jump(-stompSpeed);
			SwitchTo(ActionCode.STOMPING);
			avatar.flags.ActionStompAll++;
			Report(MissionEvent.ACTION_STOMP);
		}
		physics.Move(IsBrakeCode(current.Code) ? physics.GetMinSpeed() : ((avatar.ActiveVehicleType == VehicleType.Snowball) ? sprintSpeed : physics.GetMaxSpeed()), true);
		// Landing, or running off an edge.
		if (physics.IsOnFloor() != IsGroundCode(current.Code))
		{
			SwitchTo(GetFloorCode());
		}
	}

	private void Report(string eventId)
	{
		if (avatar.IsPlayer)
		{
			MissionEventFactory.DispatchMissionEvent(eventId, 1);
		}
	}

	private void Report(string eventId, SndIdInGame sound)
	{
		Report(eventId);
		Play(sound);
	}

	/// <summary>
	/// The player's looping sound plays while on (started once), and stops otherwise.
	/// </summary>
	private void Loop(SndIdInGame sound, bool on)
	{
		if (!on)
		{
			MonoBehaviorSingleton<SoundManager>.Instance.StopFx(sound);
		}
		else if (!MonoBehaviorSingleton<SoundManager>.Instance.IsPlaying(sound))
		{
			Play(sound);
		}
	}

	private void Play(SndIdInGame sound)
	{
		if (avatar.IsPlayer)
		{
			MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(sound);
		}
	}
}
