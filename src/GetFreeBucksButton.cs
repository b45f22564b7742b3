/*
 * Subscribes to the sibling GUI3DButton's release event while enabled and unsubscribes while
 * disabled.
 */
using UnityEngine;

public class GetFreeBucksButton : MonoBehaviour 
{
	private GUI3DButton button;
	
	public GetFreeBucksButton()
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
		// The lookup is repeated in case OnDisable runs before a successful OnEnable lookup.
		button.ReleaseEvent -= OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
			}
		}
	}
}
