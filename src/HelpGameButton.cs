/*
 * Opens the "About" popup with no skin each time the attached GUI3DButton is released; the handler
 * is attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;

public class HelpGameButton : MonoBehaviour 
{
	private GUI3DButton button;
	
	
	private void OnEnable()
	{	
		if (this.button == null)
			this.button = GetComponent<GUI3DButton>();
		
		this.button.ReleaseEvent += OnRelease;
	}
	
	private void OnDisable()
	{
		if (this.button == null)
			this.button = GetComponent<GUI3DButton>();
		
		this.button.ReleaseEvent -= OnRelease;
	}
	
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		GUI3DPopupManager.Instance.ShowPopup("About", GUI3DSkinType.None);
	}
}
