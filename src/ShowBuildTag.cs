using UnityEngine;

public class ShowBuildTag : MonoBehaviour {
    // Use this for initialization
    void Start () {
            
    }

    // Update is called once per frame
    void Update () {
        // Polls every frame until the active platform's name contains "Scoreloop", then shows that
        // name and removes this component so the polling stops.
        if(UnityEngine.Social.Active != null && UnityEngine.Social.Active.ToString().IndexOf("Scoreloop") >= 0) {
            var gui = GetComponent("GUIText") as GUIText;
            if(gui != null) {
                gui.text = UnityEngine.Social.Active.ToString();
            }
            Destroy(this);
        }
    }
}
