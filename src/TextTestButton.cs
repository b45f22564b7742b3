/*
 * While enabled, listens for releases of this object's GUI3DButton. Each release hides and then
 * re-shows the Text object and sets its label to one of two fixed strings chosen at random.
 */
using UnityEngine;

public class TextTestButton : MonoBehaviour {
	GUI3DButton button;
	private const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 !@#$%^&*()_+;',./[]\\{}|'\"<>?";
	
	public GUI3DText Text;
	
	void OnEnable() {
		if(button == null) {
			button = GetComponent<GUI3DButton>();
		}
		
		button.ReleaseEvent += OnRelease;
	}
	
	void OnDisable() {
		if(button == null) {
			button = GetComponent<GUI3DButton>();
		}
		
		button.ReleaseEvent -= OnRelease;
	}
	
	void OnRelease(GUI3DOnReleaseEvent evt) {
		Text.SetVisible(false);
		Text.SetVisible(true);
		string label = string.Empty;

		// The integer overload excludes the upper bound, so idx is 0 or 1, which are the two valid
		// indices of the array.
		int idx= Random.Range(0, 2);
		string[] testing = new string[] {"Snowboarda", "Air Mounts"};
		label=testing[idx];
		
		Text.Text = label;
	}
}
