using UnityEngine;
using System;

// Data defining a trap placer
[System.Serializable]
public class VersusTrapsPlacerData 
{
	/// <summary>
	/// Group spacing is an int in meters, while the min and max bounds below are floats.
	/// </summary>
	public int averageSeparationMeters			= 20;				// Average separation in meters between trap groups
	public float startingDistanceWithoutItems	= 300;				// Distance without traps from track start
	public int maxItemsInGroup					= 40;				// Max traps per each group
	/// <summary>
	/// Defaults to 0 unless set in the inspector, as does the max below.
	/// </summary>
	public float minDistanceBetweenGroups;							// Min distance between groups
	public float maxDistanceBetweenGroups;							// Max distance between groups
}
