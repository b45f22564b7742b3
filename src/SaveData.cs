/*
 * Saves the avatar's flags data whenever the assigned button, or the GameObject's own interactive
 * object, is released.
 */
using UnityEngine;

public class SaveData : MonoBehaviour
{
	public GUI3DInteractiveObject button;

	private void OnEnable()
	{
		// Falls back to the component on the same GameObject when no button is assigned.
		if (button == null)
			button = GetComponent<GUI3DInteractiveObject>();
		if (button != null)
			button.ReleaseEvent += OnRelease;
	}

	private void OnDisable()
	{
		if (button == null)
			button = GetComponent<GUI3DInteractiveObject>();
		button.ReleaseEvent -= OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		CharHelper.GetAvatar().flags.SaveflagsData();
	}
}
