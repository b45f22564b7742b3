/*
 * Sets scene brightness on each GUI3DTransitionManager state change, always over 0.1. It is full
 * during the tutorial and in the HUD states, and 0.2 in every other state.
 */
using UnityEngine;

/// <summary>
/// Darken screen based on GUI state
/// </summary>
public class ScreenDarkenManager : MonoBehaviour
{
	private GUI3DTransitionManager transMgr;
	
	private void OnEnable()
	{
		
		if (transMgr == null)
			transMgr = GetComponent<GUI3DTransitionManager>();
		
		if (transMgr != null)
			transMgr.OnChangeState += OnChangeState;
	}
	
	private void OnChangeState(string state)
	{
		// An active weather turns the third SetBrightness argument off outside the tutorial.
		bool useStaticLightingColor = (WeatherManager.Instance.ActiveWeather != null);
		
		if (TrackManager.Instance != null && TrackManager.Instance.TutorialActive)
		{
			LightingManager.Instance.SetBrightness(1f, 0.1f, false);
		}
		else if (state == "Hud" || state == "TutorialHud" || state == "IntroHud" || state == "NoHud")
		{
			LightingManager.Instance.SetBrightness(1f, 0.1f, !useStaticLightingColor);
		}
		else
		{
			LightingManager.Instance.SetBrightness(0.2f, 0.1f, !useStaticLightingColor);
		}
	}
}
