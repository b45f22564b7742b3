/*
 * Hooks an empty handler to the button's release event while enabled, so releasing the button does
 * nothing.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	private GUI3DButton button;
	
	private void OnEnable()
	{
		
		if (button == null)
			button = GetComponent<GUI3DButton>();
		
		button.ReleaseEvent += OnRelease;
	}
	
	private void OnDisable()
	{
		
		if (button == null)
			button = GetComponent<GUI3DButton>();
		
		button.ReleaseEvent -= OnRelease;
	}
	
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
	}
}
