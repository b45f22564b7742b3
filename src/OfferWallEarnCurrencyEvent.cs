/*
 * Event named NAME carrying a currency amount; the name is assigned to the name field after the
 * base default constructor runs.
 */
using UnityEngine;

/// <summary>
/// OfferWall earn currency event.
/// </summary>
public class OfferWallEarnCurrencyEvent : GameEvent
{
	public const string NAME = "OfferWallEarnCurrencyEvent";
	
	public int currencyValue;
	
	public OfferWallEarnCurrencyEvent(int currencyValue)
	{
		name = NAME;
		this.currencyValue = currencyValue;
	}
}
