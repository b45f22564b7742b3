/*
 * Sends the GUI to the "GoMainMenu" transition when the attached GUI3DButton is released. It
 * subscribes in OnEnable and unsubscribes in OnDisable, so repeated enable cycles do not stack
 * handlers.
 */
using UnityEngine;

public class CancelLoginSocialButton : MonoBehaviour {
	private GUI3DButton button;
	
	void OnEnable () {
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent += OnRelease;	
	}
	
	void OnDisable() {
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent -= OnRelease;
	}
	
	void OnRelease(GUI3DOnReleaseEvent evt) {
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
	}
}
