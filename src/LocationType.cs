/*
 * Locations 5000–5002 with None at -1, so the default 0 names no member.
 */
using UnityEngine;

public enum LocationType
{
	None = -1,
	FrozenLane = 5000,
	IcyCaves = 5001,
	DangerCliffs = 5002,
}
