using UnityEngine;

/// <summary>
/// Where a vehicle of one type sits on the avatar's dock bone: its local position, rotation and
/// the scale that multiplies the vehicle's own.
/// </summary>
public class SelectedVehicleBindPoint
{
	public Vector3 localPosition = Vector3.zero;

	public Quaternion localRotation = Quaternion.identity;

	public Vector3 localScale = Vector3.one;
}
