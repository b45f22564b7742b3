using UnityEngine;

/// <summary>
/// Records in a static flag whether this popup has been shown at least once this session.
/// </summary>
public class VersusPendingMatchAvailablePopup : MonoBehaviour
{
	public static bool shownAtLeastOnce = false;
	
	private GUI3DPopup popup;
	
	public void Awake()
	{
		popup = GetComponent<GUI3DPopup>();
	}
	
	public void OnEnable()
	{
		// Remember that the popup has been shown
		if(popup.IsShowing)
		{
			shownAtLeastOnce = true;
		}
	}
}
