using UnityEngine;
using System;

// Data defining a trap placer
[System.Serializable]
public class VersusNitrosPlacerData 
{
	/// <summary>
	/// Nitro groups default to 50 meters apart with up to 3 items each.
	/// </summary>
	public int averageSeparationMeters			= 50;				// Average separation in meters between trap groups
	public float startingDistanceWithoutItems	= 300;				// Distance without traps from track start
	public int maxItemsInGroup					= 3;				// Max traps per each group
	public float minDistanceBetweenGroups;							// Min distance between groups
	public float maxDistanceBetweenGroups;							// Max distance between groups
	
	/// <summary>
	/// Height range above the floor; both ends default to 0 unless set in the inspector.
	/// </summary>
	public float minFloorDistance;									// Min distance to the floor
	public float maxFloorDistance;									// Max distance to the floor
}
