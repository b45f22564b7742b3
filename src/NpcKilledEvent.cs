/*
 * Event carrying the killed NPC's type and whether the kill was a Hit or a Smash.
 */
using UnityEngine;

public class NpcKilledEvent : GameEvent
{			
	public enum KillType
	{
		Hit,
		Smash
	}
	
	public new const string EVENT_ID = "npckilled";
	
	public NpcType	npcType;
	public KillType killType;
	
	public NpcKilledEvent(NpcType npcType, KillType killType) : base(EVENT_ID)
	{
		this.npcType	= npcType;
		this.killType	= killType;
	}
}
