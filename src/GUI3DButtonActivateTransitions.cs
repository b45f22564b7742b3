using UnityEngine;

/// <summary>
/// Put beside a GUI3DButton: the button runs its transition (ExcuteTransition) on release only when
/// CheckIfEnabled allows it, which derived buttons also use to set up what the transition leads to.
/// </summary>
public class GUI3DButtonActivateTransitions : MonoBehaviour
{
	private GUI3DButton button;

	private void OnEnable()
	{
		if (button == null)
		{
			button = GetComponent<GUI3DButton>();
		}
		if (button != null)
		{
			button.ReleaseEvent += OnButtonRelease;
		}
	}

	private void OnDisable()
	{
		if (button != null)
		{
			button.ReleaseEvent -= OnButtonRelease;
		}
	}

	private void OnButtonRelease(GUI3DOnReleaseEvent evt)
	{
		if (!CheckIfEnabled())
		{
			button.CancelActions = true;
		}
	}

	/// <summary>
	/// Whether the button's transition may run now.
	/// </summary>
	protected virtual bool CheckIfEnabled()
	{
		return true;
	}
}
