/*
 * Event reporting a distance-based mission metric: its name is one of the constants below, and
 * total and partial carry two distance counts. MissionEventFactory reuses one instance and
 * overwrites the name and both counts on each dispatch.
 */
using UnityEngine;

public class MissionDistanceEvent : GameEvent
{	
	public const string REACHED_DISTANCE = "reacheddistance";
	public const string SPRINTING_DISTANCE = "sprintingdistance";
	public const string NO_ACCIDENTS_DISTANCE = "noaccidentsdistance";
	public const string VEHICLE_DISTANCE = "vehicledistance";
	public const string WARP_DISTANCE = "warpdistance";
	public const string GRIND_DISTANCE = "grinddistance";
	public const string REAPER_CLOSE_DISTANCE = "reaperclosedistance"; 
	
	public int total;
	public int partial;
	
	public MissionDistanceEvent(string name, int total, int partial) : base (name) 
	{
		this.total = total;
		this.partial = partial;
	}
}
