/*
 * Versus data carrying the chosen difficulty and the match data for multiplayer games.
 */
using UnityEngine;

public class VersusMultiplayerData : VersusData
{
	public DifficultyType difficulty;
	
	public VersusMatchData matchData;
}
