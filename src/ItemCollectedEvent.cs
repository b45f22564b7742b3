/*
 * Event carrying a collected Item and its tag, named by the fixed id EVENT_ID.
 */
using UnityEngine;

public class ItemCollectedEvent : GameEvent
{
	public const string EVENT_ID = "itemCollected";
	
	public Item	item;
	public string itemTag;
	
	public ItemCollectedEvent(Item item, string itemTag) : base( EVENT_ID )
	{
		this.item	= item;
		this.itemTag	= itemTag;
	}
}
