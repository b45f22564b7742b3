/*
 * After a Yes answer, shows a processing popup and asks the shop to restore transactions. On
 * success or error the processing popup is closed, and an error also shows its message.
 */
using UnityEngine;

public class RestoreTransactionsRequest : MonoBehaviour
{
    void Start()
    {

    }

    private void OnPopupRes(GUI3DPopupManager.PopupResult res)
    {
        if(res == GUI3DPopupManager.PopupResult.Yes)
        {
            
            GUI3DPopupManager.Instance.ShowPopup("Processing");
            Shop.Instance.RestoreTransactions(OnRestoreSuccess, OnRestoreError);
        }
    }

    private void OnRestoreSuccess()
    {
        // Closing with Yes dismisses the processing popup shown before the restore began.
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
    }

    private void OnRestoreError(string error)
    {
        // The processing popup is closed first so the error popup takes its place rather than
        // stacking on it.
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
        GUI3DPopupManager.Instance.ShowPopup("Error", error);
    }
}
