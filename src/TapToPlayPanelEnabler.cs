/*
 * Each frame, shows the tap-to-play panel only while the GUI is in the main menu state, with no
 * transition running and no popup open, and hides it otherwise. While the panel is fully shown, a
 * start or fire input selects the stored location and difficulty, flags the tutorial on the first
 * play, and runs the LoadInGame transition.
 */
using UnityEngine;

public class TapToPlayPanelEnabler : MonoBehaviour
{
    public GUI3DText text;

    private GUI3DTransition transition;
    private GUI3DPadController pad;

    void OnEnable()
    {
        if (transition == null)
        {
            transition = GetComponent<GUI3DTransition>();
        }
        pad = MonoBehaviorSingleton<GUI3DManager>.Instance.GetComponent<GUI3DPadController>();
    }

    void OnDisable()
    {
    }

    void Update()
    {
        // In the main menu, the intro plays when no popup is open, and an open popup plays the
        // outro, so the panel and popups do not stay up together.
        if (MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == Loader.GetMainMenuLevelName() && !MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecutingTransition)
        {
            if (transition.CurrentState != GUI3DTransition.States.Show && GUI3DPopupManager.Instance.CurrentPopup == null)
            {
                transition.StartIntroTransition();
            }
            else if (transition.CurrentState != GUI3DTransition.States.Hide && GUI3DPopupManager.Instance.CurrentPopup != null)
            {
                transition.StartOutroTransition();
            }
        }
        else if (transition.CurrentState != GUI3DTransition.States.Hide && transition.CurrentState != GUI3DTransition.States.Outro)
        {
            transition.StartOutroTransition();
        }


        bool hasMovedStick = pad.HasMovedStick();

        bool start = Input.GetKeyDown(KeyCode.JoystickButton11);
        start = start || (MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() && MonoBehaviorSingleton<MogaInput>.Instance.GetButtonStartDown());

        if (transition.CurrentState == GUI3DTransition.States.Show)
        {
            // && binds tighter than ||, so start input always counts, while pad fire counts only
            // when the stick has not moved.
            if (start || GUI3DPadController.CheckPadFire() && !hasMovedStick)
            {
                LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, LevelStartPreferences.Difficulty);

                if (ConfigParams.Instance.PlaysCount == 0)
                {
                    LevelStartPreferences.SetStartTutorialFlag();
                }

                Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa");
                MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecuteTransition("LoadInGame");
            }
        }
    }
}
