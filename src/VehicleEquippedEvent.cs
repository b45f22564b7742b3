/*
 * Event giving the newly equipped vehicle type and the previous one; the factory writes
 * VehicleType.None when no previous vehicle is passed.
 */
using UnityEngine;

public class VehicleEquippedEvent : GameEvent
{
	public new const string EVENT_ID = "VehicleEquippedEvent";
	
	public VehicleType	vehicleType;
	public VehicleType vehicleTypePrevious;
	
	public VehicleEquippedEvent(VehicleType vehicleType, VehicleType vehicleTypePrevious) : base(EVENT_ID)
	{
		this.vehicleType = vehicleType;
		this.vehicleTypePrevious = vehicleTypePrevious;
	}
}
