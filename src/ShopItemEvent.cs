/*
 * Event carrying a shop ItemInfo under a name such as one of the two constants below.
 */
using UnityEngine;

public class ShopItemEvent : GameEvent
{		
	public const string ITEM_BOUGHT = "shopitembought";
	public const string ITEM_CONSUMED = "shopitemconsumed";
	public ItemInfo shopItem;
	
	public ShopItemEvent(string name, ItemInfo shopItem) : base (name) 
	{
		this.shopItem = shopItem;
	}
}
