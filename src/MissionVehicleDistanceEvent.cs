/*
 * Distance event always named VEHICLE_DISTANCE, whose text EVENT_ID repeats; it adds a vehicle
 * type to the two counts.
 */
using UnityEngine;

public class MissionVehicleDistanceEvent : MissionDistanceEvent
{
	public new const string EVENT_ID = "vehicledistance";
	 
	public VehicleType vehicleType;
	
	public MissionVehicleDistanceEvent(int total, int partial, VehicleType vehicleType) : base(MissionDistanceEvent.VEHICLE_DISTANCE, total, partial) 
	{
		this.vehicleType = vehicleType;
	}
}
