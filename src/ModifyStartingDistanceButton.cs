/*
 * Keeps the release handler registered on the GUI3DButton of the same object while it is enabled.
 * Either enable or disable may run first, so each looks the button up lazily.
 */
using UnityEngine;

public class ModifyStartingDistanceButton : MonoBehaviour {
	
	public bool resetDistance = false;
	public int addDistance = 0;
	
	private GUI3DButton button = null;
	private void OnEnable(){
		if (button == null){
			button = GetComponent<GUI3DButton>();
		}
		// Adding here and removing in OnDisable keeps one registration for each enabled period.
		button.ReleaseEvent += this.ReleaseEvent;
	}
	private void OnDisable(){
		if (button == null){
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent -= this.ReleaseEvent;
	}
	
	private void ReleaseEvent(GUI3DOnReleaseEvent evt){
	}
}
