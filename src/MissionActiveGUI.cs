/*
 * Feeds one mission slot of MissionGUI each frame. In mob mode slot 0 gets the mob mission and the
 * other slots get none, which clears them; in other modes each slot gets the manager's active
 * mission at activeMissionIndex.
 */
using UnityEngine;

public class MissionActiveGUI : MissionGUI 
{
	public int activeMissionIndex;
	
	public override void Update()
	{
		if (GameModeManager.GetMode() == GameMode.Mob) {
		    if (activeMissionIndex == 0) {
		        this.UpdateMission(MobMissionManager.Instance.CurrentMission);
		    } else {
		        this.UpdateMission(null);
		    }
		} else {
		    this.UpdateMission(MissionsManager.Instance.GetActiveMission(activeMissionIndex));
		}

		base.Update();
	}
}
