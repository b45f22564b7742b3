using UnityEngine;

/// <summary>
/// Moves the avatar: along its heading at a speed that eases toward the speed the action asks for,
/// sideways by the steering, and down by gravity while in the air. There is no collision engine:
/// the track's own check (TrackPath.CheckTrackCollisionAvatar) keeps it inside the walls. The
/// floor is the track chunk below, as the track's GetChunkBelowInfo finds it. Before the avatar
/// has met any chunk, the floor is flat at the height the avatar was placed on. Past the
/// track's edge there is no floor: the avatar drops, and fallDeathDepth below the last floor it
/// dies.
/// </summary>
public class AvatarPhysics : MonoBehaviour
{
	public delegate void GetInNewRoad();

	/// <summary>
	/// Raised each time the avatar reaches a chunk of track it was not on.
	/// </summary>
	public event GetInNewRoad GetInNewRoadHandler;

	public float minSpeed = 15f;

	public float maxSpeed = 30f;

	public float acceleration = 8f;

	public float deceleration = 30f;

	/// <summary>
	/// Sideways speed at full steering.
	/// </summary>
	public float steerSpeed = 10f;

	public float gravity = 40f;

	public float jumpSpeed = 14f;

	public float fallDeathDepth = 30f;

	/// <summary>
	/// Distance from the avatar's position down to its feet.
	/// </summary>
	public float radius = 1f;

	/// <summary>
	/// On the floor the avatar follows it down a slope by up to this much per step.
	/// </summary>
	public float snapDistance = 0.5f;

	[HideInInspector]
	public Avatar avatar;

	[HideInInspector]
	public AvatarFlags flags;

	[HideInInspector]
	public AvatarAttributes attributes;

	[HideInInspector]
	public Transform trans;

	[HideInInspector]
	public CharacterController charController;

	[HideInInspector]
	public AvatarInput avatarInput;

	[HideInInspector]
	public AvatarStateMachine avatarStateMachine;

	[HideInInspector]
	public Vector3 velocity;

	/// <summary>
	/// False holds the avatar where it is.
	/// </summary>
	[HideInInspector]
	public bool CanMove = true;

	[HideInInspector]
	public TrackChunkHitInfo lastChunkBelowHitInfo;

	/// <summary>
	/// Where the avatar last stood on a chunk of track (chunk null before the first time).
	/// </summary>
	[HideInInspector]
	public TrackChunkHitInfo lastFloorHitInfo;

	private float verticalSpeed;

	/// <summary>
	/// The velocity as Move last made it, and its upward part (a velocity set from outside has none).
	/// </summary>
	private Vector3 movedVelocity;

	private float movedVertical;

	private bool onFloor = true;

	private float floorY;

	public float GetMinSpeed()
	{
		return minSpeed;
	}

	public float GetMaxSpeed()
	{
		return maxSpeed * flags.maxSpeedMultiplier;
	}

	/// <summary>
	/// The speed along the heading, the vertical speed left out.
	/// </summary>
	public float GetSpeedForward()
	{
		return Vector3.Dot((velocity == movedVelocity) ? velocity - Vector3.up * movedVertical : velocity, trans.forward);
	}

	public bool IsOnFloor()
	{
		return onFloor;
	}

	public bool IsCharControllerEnabled()
	{
		return charController != null && charController.enabled;
	}

	/// <summary>
	/// Sets the upward speed (negative is downward) and leaves the floor.
	/// </summary>
	public void Jump(float speed)
	{
		verticalSpeed = speed;
		onFloor = false;
	}

	/// <summary>
	/// One step toward targetSpeed. With useGravity false the upward speed stays as Jump set it.
	/// </summary>
	public void Move(float targetSpeed, bool useGravity)
	{
		if (!CanMove)
		{
			velocity = Vector3.zero;
			return;
		}
		float deltaTime = Time.deltaTime;
		Vector3 forward = trans.forward;
		float speed = GetSpeedForward();
		float rate = (speed < targetSpeed) ? acceleration * flags.accelerationMultiplier : deceleration;
		speed = Mathf.MoveTowards(speed, targetSpeed, rate * deltaTime);
		if (useGravity && !onFloor)
		{
			verticalSpeed -= gravity * flags.gravityMultiplier * deltaTime;
		}
		velocity = forward * speed + trans.right * (avatarInput.HorizontalRotation * steerSpeed) + Vector3.up * verticalSpeed;
		movedVelocity = velocity;
		movedVertical = verticalSpeed;
		Vector3 motion = velocity * deltaTime;
		if (charController != null)
		{
			charController.Move(motion);
		}
		else
		{
			trans.position = trans.position + motion;
		}
		if (MonoBehaviorSingleton<TrackManager>.IsAvailable() && MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath != null)
		{
			// The track's walls, ceiling and floor push the avatar back.
			Vector3 position = trans.position;
			Quaternion rotation = trans.rotation;
			CollisionFlags collisionFlags = CollisionFlags.None;
			MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath.CheckTrackCollisionAvatar(ref position, ref rotation, ref collisionFlags, -trans.up, forward, onFloor);
			trans.position = position;
			trans.rotation = rotation;
		}
		if (speed > 0f)
		{
			avatar.IncreaseTravelledDistance(speed * deltaTime);
		}
		UpdateFloor();
	}

	private void UpdateFloor()
	{
		TrackChunkHitInfo hitInfo = new TrackChunkHitInfo();
		if (MonoBehaviorSingleton<TrackManager>.IsAvailable() && MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath != null)
		{
			hitInfo = MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath.GetChunkBelowInfo(trans.position, -trans.up, trans.forward, radius);
		}
		bool hasFloor = true;
		if (hitInfo.chunk != null)
		{
			if (hitInfo.chunk != lastChunkBelowHitInfo.chunk && GetInNewRoadHandler != null)
			{
				GetInNewRoadHandler();
			}
			// The last contact with the track stays when the avatar leaves it.
			lastChunkBelowHitInfo = hitInfo;
		}
		// The floor reaches as far across as the track's own floor check (CheckTrackCollisionAvatar).
		if (hitInfo.chunk != null && hitInfo.chunk.trackMeshGenerator.hasFloor && Mathf.Abs(hitInfo.pathTangetDistance) <= hitInfo.waypoint.halfWidth + 0.5f)
		{
			floorY = hitInfo.hitPoint.y;
		}
		else if (lastFloorHitInfo.chunk != null)
		{
			hasFloor = false;
		}
		Vector3 position = trans.position;
		float height = position.y - radius - floorY;
		if (hasFloor && verticalSpeed <= 0f && height <= (onFloor ? snapDistance : 0f))
		{
			trans.position = new Vector3(position.x, floorY + radius, position.z);
			verticalSpeed = 0f;
			onFloor = true;
			if (hitInfo.chunk != null)
			{
				lastFloorHitInfo = hitInfo;
				// The heading follows the track.
				if (hitInfo.hitForward.sqrMagnitude > 0f)
				{
					trans.rotation = Quaternion.LookRotation(hitInfo.hitForward);
				}
			}
		}
		else
		{
			onFloor = false;
			if (!hasFloor && height < -fallDeathDepth && avatar.Alive)
			{
				avatar.Kill(AvatarDeathType.FallIntoAbyss, 0);
			}
		}
	}

	/// <summary>
	/// Puts the avatar back on the middle of the track where it last stood, at rest.
	/// </summary>
	public void PlaceOnTrack()
	{
		if (lastFloorHitInfo.chunk != null && lastFloorHitInfo.waypoint != null)
		{
			trans.position = lastFloorHitInfo.waypoint.position + Vector3.up * radius;
		}
		velocity = Vector3.zero;
		PositionWasResetted();
	}

	/// <summary>
	/// A new start at the minimum speed.
	/// </summary>
	public void Reset()
	{
		velocity = trans.forward * minSpeed;
		CanMove = true;
		lastChunkBelowHitInfo = new TrackChunkHitInfo();
		lastFloorHitInfo = new TrackChunkHitInfo();
		PositionWasResetted();
	}

	/// <summary>
	/// The avatar was placed anew: it stands on a floor at its feet.
	/// </summary>
	public void PositionWasResetted()
	{
		floorY = trans.position.y - radius;
		verticalSpeed = 0f;
		onFloor = true;
	}
}
