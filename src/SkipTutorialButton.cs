/*
 * Skips the tutorial on button release. The camera fades out to white over 0.3 seconds,
 * SkipTutorial is called once the fade ends, and then it fades back in.
 */
using UnityEngine;

/// <summary>
/// Skip tutorial button
/// </summary>
public class SkipTutorialButton : MonoBehaviour
{
	private GUI3DInteractiveObject button;
	private bool fading;
	
	private void OnEnable()
	{
		
		if (button == null)
			button = GetComponent<GUI3DInteractiveObject>();
		
		button.ReleaseEvent += OnRelease;
		
		fading = false;
	}
	
	private void OnDisable()
	{
		
		if (button == null)
			button = GetComponent<GUI3DInteractiveObject>();
		
		button.ReleaseEvent -= OnRelease;
	}
	
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		// Releases while the MogaInput B button is held are ignored.
		if (MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() &&
		    MonoBehaviorSingleton<MogaInput>.Instance.GetButtonB())
		{
			return;
		}

		// The fading flag blocks repeat releases until OnFadeOut clears it.
		if (!fading)
		{
			CameraFade.Instance.alphaColor = Color.white;
			CameraFade.Instance.FadeOut(0.3f, OnFadeOut);
			fading = true;
		}
	}
	
	private void OnFadeOut()
	{
		fading =  false;
		TutorialTrackGenerator.Instance.SkipTutorial();
		CameraFade.Instance.FadeIn(0.3f);
	}
}
