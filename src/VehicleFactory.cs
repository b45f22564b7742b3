using UnityEngine;

/// <summary>
/// Builds the vehicles the avatar rides: a copy of the prefab set for the type, or, when none is
/// set (no art is shipped), a plain object with the vehicle's usual settings. Every vehicle comes
/// full of fuel and damage resistance.
/// </summary>
public class VehicleFactory : MonoBehaviorSingleton<VehicleFactory>
{
	/// <summary>
	/// One prefab per vehicle type; types without one get a plain vehicle.
	/// </summary>
	public Vehicle[] vehiclePrefabs = new Vehicle[0];

	public Vehicle CreateVehicle(VehicleType vehicleType, CharacterCustomization characterCustomization)
	{
		Vehicle vehicle = null;
		for (int i = 0; i < vehiclePrefabs.Length; i++)
		{
			if (vehiclePrefabs[i] != null && vehiclePrefabs[i].vehicleType == vehicleType)
			{
				GameObject copy = (GameObject)Object.Instantiate(vehiclePrefabs[i].gameObject);
				vehicle = copy.GetComponent<Vehicle>();
				break;
			}
		}
		if (vehicle == null)
		{
			vehicle = CreatePlainVehicle(vehicleType);
		}
		vehicle.Refuel();
		vehicle.damageResistance = vehicle.MaxDamageResistance;
		return vehicle;
	}

	/// <summary>
	/// The jetpack lifts on jump and the bird climbs on brake, so those sides are theirs; the other
	/// side drops the vehicle. Snowball and snowmobile ride like the snowboard and take hits.
	/// </summary>
	private static Vehicle CreatePlainVehicle(VehicleType vehicleType)
	{
		GameObject gameObject = new GameObject(vehicleType.ToString());
		Vehicle vehicle;
		switch (vehicleType)
		{
		case VehicleType.Jetpack:
		case VehicleType.JetpackBomb:
			vehicle = gameObject.AddComponent<VehicleJetpack>();
			vehicle.allowJumping = true;
			vehicle.inputMode = VehicleInputMode.Single;
			break;
		case VehicleType.Bird:
			vehicle = gameObject.AddComponent<VehicleBird>();
			vehicle.allowBraking = true;
			vehicle.inputMode = VehicleInputMode.Single;
			break;
		default:
			vehicle = gameObject.AddComponent<Vehicle>();
			vehicle.allowJumping = true;
			vehicle.allowBraking = vehicleType == VehicleType.Snowmobile;
			vehicle.resistsHitWall = vehicleType == VehicleType.Snowball;
			vehicle.MaxDamageResistance = (vehicleType == VehicleType.Snowball) ? 3 : 1;
			vehicle.inputMode = VehicleInputMode.Multi;
			break;
		}
		vehicle.vehicleType = vehicleType;
		return vehicle;
	}

	/// <summary>
	/// The gear a vehicle type is shown with instead of the shop's equipped one; none is set in
	/// this build.
	/// </summary>
	public ItemInfo GetVehicleAliasGearInfo(VehicleType vehicleType)
	{
		return null;
	}

	/// <summary>
	/// Vehicles are built anew on each CreateVehicle, so there is nothing kept to reload.
	/// </summary>
	public void ReloadVehicles()
	{
	}
}
