/*
 * Draws one 400-pixel square button that loads the Startup scene.
 */
using UnityEngine;

public class PreloaderButtonScript : MonoBehaviour {


	public void OnGUI() {
		if(GUI.Button(new Rect(0,0,400,400), "Start Game")) {
			Application.LoadLevel("Startup");
		}
	}
}
