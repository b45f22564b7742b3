/*
 * Returns to the main menu when the attached GUI3DButton is released. OnEnable and OnDisable add
 * and remove the release handler, and each fetches the button lazily, so either one can run first.
 * With confirmLoad set, the exit popup is shown and the menu transition runs only on a Yes answer;
 * otherwise GoMainMenu runs at once.
 */
using UnityEngine;

/// <summary>
/// Goes back to the main menu when the button is pressed, asking for confirmation first if required
/// </summary>
public class MainMenuButton : MonoBehaviour {

    GUI3DButton button;

	public bool confirmLoad = true;

    private void OnEnable() {
        if(button == null) {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent += OnRelease;
    }

    private void OnDisable() {
        if(button == null) {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent -= OnRelease;
    }

    public void OnRelease(GUI3DOnReleaseEvent evt) {
        button.CancelActions = true;
		if(confirmLoad){
        	GUI3DPopupManager.Instance.ShowPopup("ExitGame", OnRestartGamePopupClosed);
		}else{
			GoMainMenu();
		}
    }

    /// <summary>
    /// On Yes, the avatar's flags are saved before leaving. In versus modes the avatar is also
    /// stopped from moving, and an experience run recovers its character.
    /// </summary>
    void OnRestartGamePopupClosed(GUI3DPopupManager.PopupResult result) {
        if(result == GUI3DPopupManager.PopupResult.Yes) {
            CharHelper.GetAvatar().flags.SaveflagsData();

            GoMainMenu();

			Time.timeScale = 1f;


			if(GameModeManager.IsAnyVersusMode()){
				
				CharHelper.GetAvatar().physics.CanMove = false;

				if(Experience.IsExperience){
					Experience.RecoverCharacter();
				}

			}
        }
    }

    void GoMainMenu() {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(button.ExcuteTransition, false);

        if(GameModeManager.IsAnyVersusMode()){
            MonoBehaviorSingleton<VersusManager>.Instance.RecoverSkillState();
        }
    }
}
