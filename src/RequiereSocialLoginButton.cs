/*
 * Lets a button's release go ahead only when the player can reach online features. In the editor
 * it only logs a warning. Without internet it cancels the button's actions and shows an error
 * popup. When the social user is not authenticated, outside Kindle, it cancels silently.
 */
using UnityEngine;

public class RequiereSocialLoginButton : MonoBehaviour
{
    //  Properties
    private GUI3DButton button = null;

    private void OnEnable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }

        button.ReleaseEvent += this.OnRelease;
    }

    private void OnDisable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }

        button.ReleaseEvent -= this.OnRelease;
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        // In the editor none of the checks below run, so the button always proceeds.
        if(Application.isEditor)
        {
            Debug.LogWarning("The Cheat Console requires be logged in Facebook. The editor bypass this check.");
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Both blocking branches set CancelActions on the button; the editor branch leaves it
            // untouched.
            button.CancelActions = true;
            GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"));
        }
        else if(Social.localUser.authenticated == false && !QualityManager.IsKINDLE())
        {
            button.CancelActions = true;
        }
    }

    /// <summary>
    /// After a Yes answer, runs the button's transition only if the local user is by then
    /// authenticated.
    /// </summary>
    private void OnSocialLogin(GUI3DPopupManager.PopupResult res)
    {
        if(res == GUI3DPopupManager.PopupResult.Yes)
        {
            if(Social.localUser.authenticated)
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(button.ExcuteTransition, false);
            }
        }
    }

    private void OnAuth(bool res)
    {
        if(res)
        {
            // On successful authentication the "DisableScoreloopAtStartup" key is deleted before
            // the button's transition runs.
            PlayerPrefsWrapper.DeleteKey("DisableScoreloopAtStartup");
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(button.ExcuteTransition, false);
        }
    }
}
