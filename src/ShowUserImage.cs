/*
 * Puts the local user's image on this object's material at Start, then authenticates the local
 * user. In the callback it writes a welcome or failure message into every TextMesh and GUIText
 * found on objects tagged "UserLogin".
 */
using UnityEngine;
using System;

public class ShowUserImage : MonoBehaviour {

    static Action<bool> fp;
	// Use this for initialization
	void Start () {
        // Assigned before authentication, so it shows whatever image localUser holds at that
        // moment.
        gameObject.renderer.material.mainTexture = UnityEngine.Social.Active.localUser.image;

        UnityEngine.Social.Active.Authenticate(UnityEngine.Social.Active.localUser, (bool result) => {
            //Bring up logged in display name
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("UserLogin")) {
                var tmController = go.GetComponent(typeof(TextMesh)) as TextMesh;
                if(tmController != null) {
                    tmController.text = result ? "Welcome back:\n" + UnityEngine.Social.Active.localUser.userName : "Authentication failed!";
                }
                var guiController = go.GetComponent(typeof(GUIText)) as GUIText;
                if(guiController != null) {
                    guiController.text = result ? "We meet again, " + UnityEngine.Social.Active.localUser.userName : "Authentication failed!";
                }
            }
        });
    }

    // Update is called once per frame
    void Update () {

    }
}
