/*
 * Generic mission event whose name is one of the action constants below and whose amount carries a
 * count for it. MissionEventFactory keeps one shared instance and overwrites both fields on each
 * dispatch.
 */
using UnityEngine;

public class MissionEvent : GameEvent
{		
	public const string TRAP_TRIGGERED = "traptriggered";
	public const string REACHED_ADRENALINE_MULTIPLIER = "reachedadrenalinemultiplier";
	public const string WARP_USED = "warpused";
	public const string SHIELD_USED = "shieldused";
	public const string SAFETY_SPRING_USED = "safetyspringused";
	public const string RESURRECT_USED = "resurrectused";
	public const string GOT_LUCKY_BREAK = "gotluckybreak";
	public const string REAPER_SPAWN = "reaperspawn";
	public const string ACTION_JUMP = "actionjump";
	public const string ACTION_DOUBLEJUMP = "actiondoublejump";
	public const string ACTION_SLALOM = "actionslalom";
	public const string ACTION_STOMP = "actionstomp";
	
	/// <summary>
	/// Zero is only the field default, because the constructor always overwrites it.
	/// </summary>
	public int amount = 0;
	
	public MissionEvent(string name, int amount) : base (name) 
	{
		this.amount = amount;
	}
}
