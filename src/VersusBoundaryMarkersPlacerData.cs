using UnityEngine;
using System;

// Data defining a trap placer
[System.Serializable]
public class VersusBoundaryMarkersPlacerData
{
	/// <summary>
	/// One id per side; the default reuses "tooth2" for three of the four sides.
	/// </summary>
	public string[] itemIds					    = new string[] {"tooth1", "tooth2", "tooth2", "tooth2"};    	// Element ids of items to place: one for each side
	/// <summary>
	/// Distance between consecutive markers along the track.
	/// </summary>
	public float separationBetweenItems			= 20f;				// Separation between markers
	public float sidewallDistance				= 2.5f;
}
