/*
 * Event named by EVENT_ID that carries a single NpcType.
 */
using UnityEngine;

public class NpcBehidEvent : GameEvent
{
	public new const string EVENT_ID = "npcbehind";
	
	public NpcType	npcType;
	
	public NpcBehidEvent(NpcType npcType) : base(EVENT_ID)
	{
		this.npcType	= npcType;
	}
}
