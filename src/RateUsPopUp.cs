/*
 * On enable, shows the "don't show again" checkbox only if the rate question has been asked
 * before. On close, records the player's answer in ConfigParams, opening the store link on Yes.
 * The close handler is subscribed only while enabled.
 */
using UnityEngine;

public class RateUsPopUp : MonoBehaviour
{
    private GUI3DPopup popup;

    public GUI3DCheckbox DontShowAgain;

    public string URL_IPhone = @"https://itunes.apple.com/app/id633504724";
    public string URL_Android = @"market://details?id=";

    void OnEnable()
    {
        if(popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }

        popup.CloseEvent += this.OnClose;

        // On the first ask the checkbox stays hidden, so a Cancel then always takes the
        // RateQuestionAsked path.
        if(ConfigParams.Instance.rateAsked)
        {
            DontShowAgain.SetVisible(true);
        }
        else
        {
            DontShowAgain.SetVisible(false);
        }
    }

    private void OnDisable()
    {
        if(popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }

        popup.CloseEvent -= this.OnClose;
    }

    private void OnClose(GUI3DPopupManager.PopupResult result)
    {
        if(result == GUI3DPopupManager.PopupResult.Yes)
        {
            // Yes opens URL_Android and records the game as rated.
            Application.OpenURL(URL_Android);
            ConfigParams.Instance.RateGame();
        }
        else if(result == GUI3DPopupManager.PopupResult.Cancel)
        {
            // Cancel with the box ticked stops future prompts; without it, only records that the
            // question was asked.
            if(DontShowAgain.Checked)
            {
                ConfigParams.Instance.NeverAskForRate();
            }
            else
            {
                ConfigParams.Instance.RateQuestionAsked();
            }
        }
        else
        {
            // Any result other than Yes or Cancel stops future prompts.
            ConfigParams.Instance.NeverAskForRate();
        }
    }
}
