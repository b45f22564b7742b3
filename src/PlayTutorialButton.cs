/*
 * When released, starts the game in tutorial mode at the stored location and difficulty.
 */
using UnityEngine;

public class PlayTutorialButton : MonoBehaviour 
{
	private GUI3DButton button;
	
	public PlayTutorialButton()
	{
	}

	void OnEnable() 
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent += OnRelease;
	}

	private void OnDisable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent -= OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
        // Reapplies the stored location and difficulty, sets the tutorial flag, and then triggers
        // the "LoadInGame" transition. The transition runs last, after the choices are set.
        LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, LevelStartPreferences.Difficulty);
        LevelStartPreferences.SetStartTutorialFlag();
        MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecuteTransition("LoadInGame");
    }
}
