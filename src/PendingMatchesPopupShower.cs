/*
 * Polls every frame, until the versus pending-match popup has been shown once. It opens that popup
 * when the player is logged in socially, a pending match exists, the main menu is current and no
 * other popup is open.
 */
using UnityEngine;

public class PendingMatchesPopupShower : MonoBehaviour
{
    public void Update()
    {
        if(!VersusPendingMatchAvailablePopup.shownAtLeastOnce)
        {
            TryToShowPendingMatches();
        }
    }

    private void TryToShowPendingMatches()
    {
        // The CurrentPopup null check keeps this from opening over another popup or reopening
        // while its own popup is still showing.
        if(SocialUtils.IsSocialLoggedIn() && VersusPendingMatchAvailableEvaluator.Evaluate() && MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == Loader.GetMainMenuLevelName() && GUI3DPopupManager.Instance.CurrentPopup == null)
        {
            GUI3DPopupManager.Instance.ShowPopup("VersusPendingMatchAvailable", OnPopupClsoe);
        }
    }

    private void OnPopupClsoe(GUI3DPopupManager.PopupResult popupResult)
    {
        // Only a Yes answer moves to the versus screen.
        if(popupResult == GUI3DPopupManager.PopupResult.Yes)
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersus", false);
        }
    }
}
