/*
 * Versus data for a numbered single-player stage and its ghosts, checked against the player's
 * recorded single-player stage.
 */
using UnityEngine;

public class VersusSinglePlayerData : VersusData
{
	public const bool USE_SINGLE_PLAYER = false;
	
	public int stageNumber;
	
	public GhostAvatarDescription[] ghosts;
		
	/// <summary>
	/// Example: with stage 3 recorded, stages up to 4 are available, and only stages above 3 count
	/// as not yet played.
	/// </summary>
	public bool ValidateStageAvailable()
	{
		return stageNumber <= PlayerAccount.GameData.VersusSinglePlayerStage + 1;
	}
		
	public bool ValidateStageNotPlayed()
	{
		return stageNumber > PlayerAccount.GameData.VersusSinglePlayerStage;
	}
}
