/*
 * Event with no data, named by the fixed EVENT_ID.
 */
using UnityEngine;

public class VersusFinishedEvent : GameEvent
{
	public new const string EVENT_ID = "versusfinished";
	
	public VersusFinishedEvent() : base(EVENT_ID)
	{		
	}
}
