/*
 * Logs input into an on-screen text area: the name of each key pressed, checking KeyCode values
 * below 570, plus Horizontal or Vertical while that axis is nonzero. Clear empties the log.
 */
using UnityEngine;

public class TestGamePad : MonoBehaviour {

	private string str=string.Empty;

// Use this for initialization
	void Start () {
		
	}
	
	void OnGUI() {
		// OnGUI can run several times in a frame, and GetKeyDown stays true for the whole frame,
		// so one press may be logged more than once.
		for(KeyCode c = KeyCode.None; (int)c < 570;c++) {
			if(Input.GetKeyDown(c)) {
				str+=c.ToString()+"\n";
			}
		}

		if(Input.GetAxis ("Horizontal") != 0)
			str+="Horizontal\n";

		if(Input.GetAxis ("Vertical") != 0)
			str+="Vertical\n";

		GUI.TextArea(new Rect(10,10,800,480),str);

		if(GUI.Button(new Rect(10,500,150,75),"Clear")) {
			str=string.Empty;
		}
	}
}
