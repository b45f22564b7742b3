/*
 * Switches a subsection back to its starting view by hiding From and showing To. This happens
 * either when its back button is released or when ResetView is called from elsewhere, such as
 * ResetSubViewOnDisable. The release handler is attached only while this object is enabled.
 */
using UnityEngine;

public class SubsectionBackButtonEnabler : MonoBehaviour
{

    public GUI3DButton SubsectionBackButton;

    public GUI3DObject From;
    public GUI3DObject To;

    void OnEnable()
    {
        if (SubsectionBackButton != null)
        {
            SubsectionBackButton.ReleaseEvent += OnRelease;
        }
    }

    void OnDisable()
    {
        if (SubsectionBackButton != null)
        {
            SubsectionBackButton.ReleaseEvent -= OnRelease;
        }
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        // Temporal evita el doble click que pasa ocasionalmente si hay un popup delante.
        if (GUI3DPopupManager.Instance == null ||
            GUI3DPopupManager.Instance.CurrentPopup == null)
        {
            SubsectionBackButton.CancelActions = true;
            ResetView();
        }
    }

    /// <summary>
    /// From and To must both be assigned, because they are used here without null checks.
    /// </summary>
    public void ResetView()
    {
        From.SetVisible(false);
        To.SetVisible(true);
    }
}
