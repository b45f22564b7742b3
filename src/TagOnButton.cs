/*
 * Opens the TaggedMission popup when the first GUI3DButton in this object or its children is
 * released. The button is looked up on first use, and the handler is attached only while enabled.
 */
using UnityEngine;

public class TagOnButton : MonoBehaviour {

    private GUI3DButton button;

    void OnEnable()
    {
        if (button == null)
        {
            button = this.GetComponentInChildren<GUI3DButton>();
        }
        // A GUI3DButton must exist in this hierarchy, otherwise this subscription dereferences
        // null.
        button.ReleaseEvent += OnRelease;
    }

    void OnDisable()
    {
        if (button == null)
        {
            button = this.GetComponentInChildren<GUI3DButton>();
        }
        button.ReleaseEvent -= OnRelease;
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        GUI3DPopupManager.Instance.ShowPopup("TaggedMission");
    }
}
