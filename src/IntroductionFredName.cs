/*
 * Show fills the player text with the accessory manager's player name and starts this object's
 * pop-front transition if present; SetSubtext sets the subtitle. An unassigned text field is
 * skipped.
 */
using UnityEngine;

public class IntroductionFredName : MonoBehaviorSingleton<IntroductionFredName>
{
    public GUI3DText playerText;
    public GUI3DText subText;

    public void SetSubtext(string s)
    {
        if (subText)
        {
            subText.Text = s;
        }
    }

    public void Show()
    {
        string playerName = MonoBehaviorSingleton<AccessoryManager>.Instance.GetPlayerName();

        if (playerText)
        {
            playerText.Text = playerName;
        }
        if (gameObject.GetComponent<GUI3DPopFrontTransition>())
        {
            gameObject.GetComponent<GUI3DPopFrontTransition>().StartTransition();
        }
    }
}
