/*
 * Serializable settings for one versus track: two lists of chunk ids with defaults, a seed, item
 * ids, item bundle ids for the track, cave wall and cave ceiling, and the weather, weather level
 * and vehicle.
 */
using UnityEngine;
using System;

// Data defining a track placer
[System.Serializable]
public class VersusTrackData 
{

	/// <summary>
	/// Serialized values from a scene or prefab replace these defaults.
	/// </summary>
	public	string[]	chunksIds	=	new string[]	{ "VersusStart", "VersusEnd", "VersusCurve1", "VersusCurve2", "VersusSlope1", "VersusSlope2", "VersusStraight1", "VersusStraight2"};

	public	string[]	newchunksIds	=	new string[]	{ "newVersusStart", 
																							"newaEasyFlatStraight 1",
																						 "newbEasyFlatCurve1",
																							"newcEasyFlatStraight3",
																						 "newdNormalCliffStraight1",
																							"neweHardFlatStraight 1",
																								"newVersusEnd"};
	
	public int seed;
	public string[] itemsIds;
	public string[] itemsTrackBundlesIds;
	public string[] itemsCaveWallBundlesIds;
	public string[] itemsCaveCeilingBundlesIds;
	public WeatherType weather;
	public int weatherLevel;
	public VehicleType vehicle;
}
