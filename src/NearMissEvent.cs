/*
 * Event carrying the Item involved in a near miss and a tag supplied by the caller.
 */
using UnityEngine;

public class NearMissEvent : GameEvent
{
	public new const string EVENT_ID = "nearMissEvent";
	
	public Item	item;
	public string itemTag;
	
	public NearMissEvent(Item item, string itemTag) : base(EVENT_ID)	
	{
		this.item	= item;
		this.itemTag = itemTag;
	}
}
