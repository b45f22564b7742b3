/*
 * On start, registers the "LoadMainMenu" load-scene transition for "MoreGames" targeting
 * Loader.GetMainMenuLevelName, taking the transition manager from the same object when unset.
 */
using UnityEngine;

public class MoreGamesTransitions : MonoBehaviour
{
    public GUI3DTransitionManager TransitionManager;

    public MoreGamesTransitions()
    {
    }

    private void Start()
    {
        if (this.TransitionManager == null)
        {
            this.TransitionManager = base.GetComponent<GUI3DTransitionManager>();
        }
        this.TransitionManager.AddLoadSceneTransition("MoreGames", "LoadMainMenu", true, Loader.GetMainMenuLevelName(), true, true, true);
    }
}
