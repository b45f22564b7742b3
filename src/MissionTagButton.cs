/*
 * Opens the TaggedMission popup for the active mission at MissionId when its button is released,
 * provided that mission has a tag.
 */
using UnityEngine;

public class MissionTagButton : MonoBehaviour {
	public int MissionId;
	
	GUI3DButton button;
	
	/// <summary>
	/// The button is fetched lazily in both handlers, and the release handler is added on enable
	/// and removed on disable, so it is attached at most once while enabled.
	/// </summary>
	void OnEnable () {
		if (button == null) {
			button = GetComponent<GUI3DButton>();
		}
	
		button.ReleaseEvent += OnRelease;
	}
	
	void OnDisable () {
		if (button == null) {
			button = GetComponent<GUI3DButton>();
		}
	
		button.ReleaseEvent -= OnRelease;
	}
	
	void OnRelease (GUI3DOnReleaseEvent evt) {
		Mission mission = MissionsManager.Instance.GetActiveMission(this.MissionId);
		
		if (mission != null && mission.HasTag()) {
			GUI3DPopupManager.Instance.ShowPopup("TaggedMission", new object[] { mission });
		}
	}
}
