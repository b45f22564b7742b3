/*
 * When released on the level-select screen, re-applies the stored location and difficulty and, on
 * the very first play, sets the flag that starts the tutorial.
 */
using UnityEngine;

public class NextButton : MonoBehaviour
{
    private GUI3DButton button = null;
    
    private void OnEnable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent += this.OnRelease;
    }
    
    private void OnDisable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent -= this.OnRelease;
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        // Outside the "SelectLevel" state a release does nothing.
        if(MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == "SelectLevel")
        {
            LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, LevelStartPreferences.Difficulty);
            // A PlaysCount of zero means no game has been played yet, so the tutorial flag is set.
            if(ConfigParams.Instance.PlaysCount == 0)
            {
                LevelStartPreferences.SetStartTutorialFlag();
            }
        }
    }
}
