/*
 * Fills the title and description texts from the current mob each time the object is enabled, but
 * only in Mob mode.
 */
using UnityEngine;

public class MobDescriptionGUI : MonoBehaviour {

	public GUI3DText MobTitle;
	public GUI3DText MobDescription;
	
	void OnEnable(){
		UpdateMobData();
	}

	void UpdateMobData(){
		if(GameModeManager.GetMode() == GameMode.Mob){
			MobTitle.Text = MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.DefTitle;
			MobDescription.Text = MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.DefDescription;
		}
		
	}
}
