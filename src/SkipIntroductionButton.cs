/*
 * Ends the running introduction when the GUI3DInteractiveObject on the same object is released,
 * unless the introduction was already skipped. The component is looked up lazily in both OnEnable
 * and OnDisable, so the handler is added to and removed from the same button.
 */
using UnityEngine;

// ////////////////////////////////////////////////////////////////////
//
public class SkipIntroductionButton : MonoBehaviour
{
    private GUI3DInteractiveObject button;
    // ////////////////////////////////////////////////////////////////////
    //
    private void OnEnable()
    {
        if (button == null)
        {
            button = this.GetComponent<GUI3DInteractiveObject>();
        }
        button.ReleaseEvent += OnRelease;
    }
    // ////////////////////////////////////////////////////////////////////
    //
    private void OnDisable()
    {
        if (button == null)
        {
            button = this.GetComponent<GUI3DInteractiveObject>();
        }
        button.ReleaseEvent -= OnRelease;
    }
    // ////////////////////////////////////////////////////////////////////
    //
    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        // A release while no introduction is active, or after it was skipped, does nothing.
        if (IntroductionManager.Instance.IsIntroductionActive()&&!IntroductionManager.Instance.IsSkipped())
        {
            IntroductionManager.Instance.FinishIntroduction();
        }
    }
}
