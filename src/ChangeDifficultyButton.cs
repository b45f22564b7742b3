using UnityEngine;

/// <summary>
/// Shows the select difficulty popup when the change difficulty button is pressed
/// </summary>
public class ChangeDifficultyButton : MonoBehaviour {

    GUI3DButton button;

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

    void OnRelease(GUI3DOnReleaseEvent evt) {
        // Cancels the button's own actions so only the difficulty popup opens.
        button.CancelActions = true;
        GUI3DPopupManager.Instance.ShowPopup("SelectDifficulty");
    }
}
