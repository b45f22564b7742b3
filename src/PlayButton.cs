/*
 * Re-applies the stored location and difficulty whenever the button on the same object is clicked.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    public void Awake()
    {
        GUI3DButton button = this.GetComponent<GUI3DButton>();
        // Subscribed once in Awake and kept for the object's lifetime.
        button.ClickEvent += this.OnPlayButtonClick;
    }

    private void OnPlayButtonClick(GUI3DOnClickEvent evt)
    {
        LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, LevelStartPreferences.Difficulty);
    }
}
