/*
 * Event reporting collected skullies: its name is one of the two constants below, amount is the
 * count and skulliesLocation is the pickup location type.
 */
using UnityEngine;

public class MissionSkulliesEvent : GameEvent
{		
	public const string SKULLIES_COLLECTED = "skulliescollected";
	public const string SKULLIES_COLLECTED_COMBO = "skulliescollectedcombo";
	
	public int amount;
	public PickupLocationType skulliesLocation;
	
	public MissionSkulliesEvent(string name, int amount, PickupLocationType skulliesLocation) : base (name) 
	{
		this.amount = amount;
		this.skulliesLocation = skulliesLocation;
	}
}
