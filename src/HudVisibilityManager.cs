/*
 * Switches HUD transitions on player death, respawn and the end of mob or versus matches, through
 * dispatcher listeners added in Awake and removed in OnDestroy. Outside the three versus modes it
 * also asks the acceleration manager to show its text.
 */
using UnityEngine;

public class HudVisibilityManager : MonoBehaviour
{
	private void Awake()
	{
		if (GameModeManager.GetMode() != GameMode.VersusSinglePlayer &&
		    GameModeManager.GetMode() != GameMode.VersusMultiplayerSendMatch &&
		    GameModeManager.GetMode() != GameMode.VersusMultiplayerReplyMatch) {
			AccelerationManager.Instance.ShowText();
		}
		
		GameEventDispatcher.AddListener("PlayerDead", OnPlayerDead, false);
		GameEventDispatcher.AddListener("PlayerRespawn", OnPlayerRespawn, false);
		GameEventDispatcher.AddListener("mobfinished", OnMobFinished, false);
		GameEventDispatcher.AddListener("versusfinished", OnVersusFinished, false);
	}
	
	private void OnDestroy()
	{
		GameEventDispatcher.RemoveListener("PlayerDead", OnPlayerDead);
		GameEventDispatcher.RemoveListener("PlayerRespawn", OnPlayerRespawn);
		GameEventDispatcher.RemoveListener("mobfinished", OnMobFinished);
		GameEventDispatcher.RemoveListener("versusfinished", OnVersusFinished);
	}
	
	private void OnPlayerDead (object sender, GameEvent e)
	{
		// Deaths after a mob or versus match has finished are ignored, leaving the HUD to the
		// finish handlers.
		if (GameModeManager.GetMode() == GameMode.Mob && MobMissionManager.Instance.CurrentMobFinished) {
			return;
		}
		
		if (GameModeManager.IsAnyVersusMode() && VersusManager.Instance.CurrentVersusFinished) {
			return;
		}
		
		// A death with a respawn coming plays the life-lost transition, and a final death hides
		// the HUD; PlayerRespawn then brings the HUD back.
		if (CharHelper.GetAvatar().WillRespawn) {
			GUI3DManager.Instance.ExecuteTransition("GoLifeLost", false);
		} else {
			GUI3DManager.Instance.ExecuteTransition("HideHud", false);
		}
	}
	
	void OnPlayerRespawn (object sender, GameEvent e) {
		GUI3DManager.Instance.ExecuteTransition("ShowHud", false);
	}
	
	void OnMobFinished (object sender, GameEvent e) {
		GUI3DManager.Instance.ExecuteTransition("HideHud", false);
	}
	
	void OnVersusFinished (object sender, GameEvent e) {
		print("____");
		GUI3DManager.Instance.ExecuteTransition("HideHud", false);
	}
}
