using UnityEngine;

/// <summary>
/// Shows Grimmy's name in the intro, with the optional pop-in transition.
/// </summary>
public class IntroductionGrimmyName : MonoBehaviorSingleton<IntroductionGrimmyName>
{
	public void Show()
	{
		// Without the transition the name stays as it is.
		if (gameObject.GetComponent<GUI3DPopFrontTransition>())
		{
			gameObject.GetComponent<GUI3DPopFrontTransition>().StartTransition();
		}
	}
}
