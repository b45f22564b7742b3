/*
 * Draws two OnGUI buttons that call GooglePlusManager's static Login and Logout.
 */
using UnityEngine;

public class GooglePlusTest : MonoBehaviour {

	void OnGUI() {
		if(GUI.Button(new Rect(10,10,150,70),"Login")) {
			GooglePlusManager.Login ();
		}
		if(GUI.Button(new Rect(10,100,150,70),"Logout")) {
			GooglePlusManager.Logout ();
		}

	}
}
