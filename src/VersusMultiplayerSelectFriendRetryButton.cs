/*
 * Hidden from Awake on; releasing it asks the friend picker to load again, which does nothing
 * while a load is still outstanding.
 */
using UnityEngine;

public class VersusMultiplayerSelectFriendRetryButton : MonoBehaviour
{
	private GUI3DButton button;
	
	private void Awake()
	{
		if(button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.SetVisible(false);
	}
	
	private void OnEnable()
	{
		if(button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent += OnRelease;
	}
	
	private void OnDisable()
	{
		if(button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		button.ReleaseEvent -= OnRelease;
	}
		
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		VersusMultiplayerSelectFriendGUI.Instance.LoadVersusFriends();
	}
}
