/*
 * Shows the child button only while MogaInput is available and connected. Releasing it opens the
 * "MogaLayout" popup with a settings skin chosen by whether the controller is the pro version.
 */
using UnityEngine;

public class MogaLayoutButton : MonoBehaviour
{
    private GUI3DButton button;
    private Renderer[] renderers;

    public MogaLayoutButton()
    {
    }

    void OnEnable()
    {
        if (button == null)
        {
            button = GetComponentInChildren<GUI3DButton>();
        }
        // The release handler is attached only in the connected branch.
        if(MonoBehaviorSingleton<MogaInput>.IsAvailable() && MonoBehaviorSingleton<MogaInput>.Instance.IsConnected())
        {
			button.ReleaseEvent += OnRelease;
            button.SetVisible(true);
        }
        else
        {
            button.SetVisible(false);
        }
    }

    private void OnDisable()
    {
        if (button == null)
        {
            button = GetComponentInChildren<GUI3DButton>();
        }
        // Removing a handler that was never added leaves a C# event unchanged, so this is fine
        // after the hidden branch.
        button.ReleaseEvent -= OnRelease;
    }


    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        if(MonoBehaviorSingleton<MogaInput>.Instance.IsProVersion()) 
        {
            GUI3DPopupManager.Instance.ShowPopup("MogaLayout", GUI3DGlobalParameters.Instance.GetSkinType("Settings","MOGALayout"));
        }
        else
        {
            GUI3DPopupManager.Instance.ShowPopup("MogaLayout", GUI3DGlobalParameters.Instance.GetSkinType("Settings","MOGAPocket"));
        }

    }

}
