/*
 * Pauses the game when the attached interactive object is released. Update sends joystick button
 * 11, and a connected Moga controller's Start or Select, through that same release path.
 */
using UnityEngine;

/// <summary>
/// Add the function to pause game 
/// </summary>
public class PauseButton : MonoBehaviour {

    GUI3DInteractiveObject button;

    private void OnEnable() {
        if(button == null) {
            button = GetComponent<GUI3DInteractiveObject>();
        }
        button.ReleaseEvent += OnRelease;
    }

    private void OnDisable() {
        if(button == null) {
            button = GetComponent<GUI3DInteractiveObject>();
        }
        button.ReleaseEvent -= OnRelease;
    }

    void OnRelease(GUI3DOnReleaseEvent evt) {
        if(!GameModeManager.IsAnyVersusMode())
        {
            GetReward.Instance.IsPause = true;
            GetReward.Instance.IsTiming = false;
        }

        // The click sound and the pause are both skipped when a Moga controller is connected and
        // its B button is held.
        if(!MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() || !MonoBehaviorSingleton<MogaInput>.Instance.GetButtonB()) {
            // Plays the click sound for whichever sound list is active, checking the in-game list
            // before the menu list; with neither active, no sound plays.
            if(MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListInGame")) {
                MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_CLICK);
            } else if(MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListMenu")) {
                MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdMenu>(SndIdMenu.SND_MENU_CLICK);
            }
            MonoBehaviorSingleton<GameLogic>.Instance.Pause();
        }

    }

    private void Update() {
        bool pausePressed = Input.GetKeyDown(KeyCode.JoystickButton11);
        pausePressed = pausePressed || (MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() && (MonoBehaviorSingleton<MogaInput>.Instance.GetButtonStartDown() || MonoBehaviorSingleton<MogaInput>.Instance.GetButtonSelectDown()));
        // The button is assigned only in OnEnable, so input that arrives before that is ignored.
        if(button != null && pausePressed) {
            button.OnRelease();
        }
    }
}
