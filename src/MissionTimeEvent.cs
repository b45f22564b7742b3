/*
 * Event reporting a timed mission metric, named by one of the constants below, with total and
 * partial given as integers.
 */
using UnityEngine;

/// <summary>
/// Mission time event.
/// </summary>
public class MissionTimeEvent : GameEvent
{	
	public const string ALIVE_TIME = "survivetime";
	public const string ADRENALINE_TIME = "adrenalinetime";
	public const string AIR_TIME = "airtime";
	
	public int total;
	public int partial;
	
	public MissionTimeEvent(string name, int total, int partial) : base (name) 
	{
		this.total = total;
		this.partial = partial;
	}
}
