/*
 * When released, saves the config settings and sets the "ForceTutorial" preference to 1.
 */
using UnityEngine;

public class PlayTutorial : MonoBehaviour 
{
	private GUI3DInteractiveObject button;
	
	public PlayTutorial()
	{
	}

	void OnEnable() 
	{
		if (button == null)
		{
			button = GetComponent<GUI3DInteractiveObject>();
		}
		button.ReleaseEvent += OnRelease;
	}

	private void OnDisable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DInteractiveObject>();
		}
		button.ReleaseEvent -= OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		// The settings are saved before the flag is written.
		ConfigParams.Instance.SaveSettings();
		PlayerPrefsWrapper.SetInt ("ForceTutorial", 1);	
	}
}
