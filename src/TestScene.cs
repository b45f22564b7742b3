/*
 * Keeps this object alive across scene loads and draws the current scene name in large red text.
 */
using UnityEngine;

public class TestScene : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnGUI()
    {
        GUI.skin.label.fontSize = 26;
        GUI.skin.label.normal.textColor = Color.red;
        // The rectangle starts at the screen centre and spans half the width and height, covering
        // the lower-right quarter.
        GUI.Label(new Rect(Screen.width / 2f, Screen.height / 2f, Screen.width / 2f, Screen.height / 2f), Application.loadedLevelName);
    }
}
