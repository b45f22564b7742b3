/*
 * Debug button that advances a Hints label to the next hint by id on each release. The handler is
 * added on enable and removed on disable, and the button is fetched lazily in both.
 */
using UnityEngine;

public class HintsDebugButton : MonoBehaviour
{
    public Hints Hint;
    private GUI3DButton button;

    private void OnEnable()
    {
        if (button == null)
            button = GetComponent<GUI3DButton>();
        button.ReleaseEvent += OnRelease;
    }

    private void OnDisable()
    {
        if (button == null)
            button = GetComponent<GUI3DButton>();
        button.ReleaseEvent -= OnRelease;
    }

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        if (Hint != null)
        {
            Hint.Refresh();
        }      
    }
}
