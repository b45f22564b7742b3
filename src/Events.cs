/*
 * Two GameEvent subclasses that each pass their NAME constant to the base constructor and carry
 * the ItemInfo concerned in a public Item field.
 */
using UnityEngine;

public class ConsumeEvent : GameEvent {
    public const string NAME = "ConsumeEvent";
    public ItemInfo Item;

    public ConsumeEvent() : base(ConsumeEvent.NAME) {	
	}
}

// ==========================================
// PurchaseEvent
// -----------------------------
// Dispatched whenever someone purchases an item
// ==========================================
public class PurchaseEvent : GameEvent {
	public const string NAME = "PurchaseEvent";
	public ItemInfo Item;
	
	public PurchaseEvent() : base(PurchaseEvent.NAME) {	
	}
}
