using UnityEngine;

/// <summary>
/// A push button. After its release handlers have run it executes ExcuteTransition through the
/// GUI3DManager, unless a handler set CancelActions for this release.
/// </summary>
public class GUI3DButton : GUI3DInteractiveObject
{
	public string ExcuteTransition = string.Empty;

	private bool cancelActions;

	/// <summary>
	/// Set by a release handler to keep the button's own transition from running this time.
	/// </summary>
	public bool CancelActions
	{
		get { return cancelActions; }
		set { cancelActions = value; }
	}

	public override void OnRelease()
	{
		if (!IsEnabled())
		{
			return;
		}
		cancelActions = false;
		base.OnRelease();
		if (!cancelActions && !string.IsNullOrEmpty(ExcuteTransition) && MonoBehaviorSingleton<GUI3DManager>.IsAvailable())
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(ExcuteTransition);
		}
	}

	public void RefreshUVs()
	{
		RefreshUV();
	}
}
