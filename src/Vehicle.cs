using UnityEngine;

/// <summary>
/// A vehicle the avatar can ride (snowmobile, jetpack, bird, snowball). Its settings are set on the
/// object, as for a prefab; it holds its fuel and its damage resistance. How it moves is not here.
/// </summary>
public class Vehicle : MonoBehaviour
{
	public VehicleType vehicleType;

	/// <summary>
	/// Multi: the vehicle takes both sides of the screen as separate inputs; Single: one input.
	/// </summary>
	public VehicleInputMode inputMode;

	public bool allowBraking;
	public bool allowJumping;

	/// <summary>
	/// True when hitting a wall does not stop the avatar on this vehicle.
	/// </summary>
	public bool resistsHitWall;

	/// <summary>
	/// False for a vehicle lying on the track that the avatar only passes.
	/// </summary>
	public bool CanBeEquipped = true;

	public float magnetRadiusMultiplier = 1f;

	/// <summary>
	/// Bone the vehicle is docked to: "player" is the avatar root, an empty name docks to nothing.
	/// </summary>
	public string dockBone = string.Empty;
	public Vector3 dockBoneOffset;
	public Vector3 dockBoneRotation;

	/// <summary>
	/// Fuel when full; Refuel sets fuel back to it.
	/// </summary>
	public float MaxFuel = 100f;
	public float fuel = 100f;

	/// <summary>
	/// Hits the vehicle takes before it is lost, out of MaxDamageResistance; each VehicleDamaged
	/// takes one.
	/// </summary>
	public int MaxDamageResistance;
	public int damageResistance;

	/// <summary>
	/// True while a vehicle that flies (the bird) holds its height; placing the rider anew drops
	/// the hold.
	/// </summary>
	[HideInInspector]
	public bool positionYLocked;

	private bool active;

	public bool HasFuel
	{
		get
		{
			return fuel > 0f;
		}
	}

	public void Refuel()
	{
		fuel = MaxFuel;
	}

	public void VehicleDamaged()
	{
		if (damageResistance > 0)
		{
			damageResistance--;
		}
	}

	/// <summary>
	/// The vehicle is now ridden by the avatar: it shows and counts as in use.
	/// </summary>
	public void AddedToAvatar(Avatar avatar)
	{
		active = true;
		Show();
	}

	public bool IsActive()
	{
		return active;
	}

	public void VehicleDeactivated()
	{
		active = false;
	}

	/// <summary>
	/// The rider let go of the vehicle: it is thrown away.
	/// </summary>
	public void Unequip()
	{
		Object.Destroy(base.gameObject);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void UnlockPositionY()
	{
		positionYLocked = false;
	}
}
