using UnityEngine;

/// <summary>
/// A scene's list of screen-to-screen transitions. Put it beside the GUI3DTransitionManager, which
/// calls LoadList once, before its first transition.
/// </summary>
public abstract class GUI3DTransitionList : MonoBehaviour
{
	public abstract void LoadList(GUI3DTransitionManager TransitionManager);
}
