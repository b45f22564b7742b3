/*
 * Event carrying a destroyed Item and its tag, named by the fixed id EVENT_ID.
 */
using UnityEngine;

public class ItemDestroyedEvent : GameEvent
{
	public const string EVENT_ID = "itemDestroyed";
	
	public Item		item;
	public string	itemTag;
	
	public ItemDestroyedEvent(Item item, string itemTag) : base(EVENT_ID)
	{
		this.item = item;
		this.itemTag = itemTag;
	}
}
