/*
 * Turns the sibling GUI3DPadController off while the GUI3DManager transition state is Hud,
 * IntroHud, TutorialHud or Resurrect, and on for every other state; a missing controller is
 * skipped.
 */
using UnityEngine;

public class PadControllerEnabler : MonoBehaviour {
    GUI3DPadController padController;

    void Awake()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState += OnChangeState;
        padController = GetComponent<GUI3DPadController>();
    }

    void OnChangeState(string obj)
    {
        if(obj == "Hud" || obj == "IntroHud" || obj == "TutorialHud" || obj == "Resurrect")
        {
            if (padController != null)
                padController.enabled = false;
        }
        else
        {
            if (padController != null)
                padController.enabled = true;
        }
    }
}
