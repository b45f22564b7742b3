/*
 * While enabled, subscribes to the release event of a GUI3DInteractiveObject, looked up on this
 * object if it is unassigned. Each release writes SetActiveTabName into GUI3DManager's active tab
 * name. OnDisable removes the handler.
 */
using UnityEngine;

public class SetCurrentTab : MonoBehaviour {
	
	public GUI3DInteractiveObject button;
	public string SetActiveTabName;

	void OnEnable() {
		if(button == null) {
			button = GetComponent<GUI3DInteractiveObject>();
		}
		
		if(button != null)
			button.ReleaseEvent += OnRelease;
	}
	
	void OnDisable() {
		if(button == null) {
			button = GetComponent<GUI3DInteractiveObject>();
		}
		
		button.ReleaseEvent -= OnRelease;
	}
	
	void OnRelease(GUI3DOnReleaseEvent evt) {
		GUI3DManager.Instance.SetActiveTabName=SetActiveTabName;
	}
}
