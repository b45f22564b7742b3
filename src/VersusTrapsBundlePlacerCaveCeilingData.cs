using UnityEngine;
using System;
    
// Data defining a trap placer
[System.Serializable]
public class VersusTrapsBundlePlacerCaveCeilingData 
{
	/// <summary>
	/// Default values match the track and wall bundle placers; it is kept as its own type so cave
	/// ceilings can be tuned separately.
	/// </summary>
	public int 		averageSeparationMeters			= 80;				// Average separation in meters between trap groups
	public float 	startingDistanceWithoutItems	= 300;				// Distance without traps from track start
	public int 		maxItemsInGroup					= 10;				// Max traps per each group
	
	/// <summary>
	/// The min and max bounds default to 0 unless set in the inspector.
	/// </summary>
	public float 	minDistanceBetweenGroups;			            // Min distance between groups
	public float 	maxDistanceBetweenGroups;			            // Max distance between groups
}
