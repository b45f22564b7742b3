/*
 * When its popup is shown, records the stage number of the player's current single-player versus
 * stage as the last stage announced to the availability evaluator.
 */
using UnityEngine;

public class VersusSinglePlayerAvailablePopup : MonoBehaviour 
{
    private GUI3DPopup popup;

    public void Awake()
    {
        popup = GetComponent<GUI3DPopup>();
    }
    
    public void OnEnable()
    {
        if (popup.IsShowing)
        {
            VersusSinglePlayerData versus = VersusSinglePlayerGUI.NextVersusSinglePlayer();
            if (versus != null)
            {
                VersusSinglePlayerAvailableEvaluator.lastStageAvailableShown = versus.stageNumber;
            }
        }
    }
}
