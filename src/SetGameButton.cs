/*
 * Toggles the SetgameBtn transition each time the button on the same object is released: a hidden
 * transition starts its intro and a shown one starts its outro.
 */
using UnityEngine;

public class SetGameButton : MonoBehaviour
{
	private GUI3DButton button = null;
    public GUI3DTransition SetgameBtn;

    private void OnEnable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent += this.OnTransitionEnd;
    }

    private void OnDisable()
    {
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent -= this.OnTransitionEnd;
    }

    private void OnTransitionEnd(GUI3DOnReleaseEvent evt)
    {
        // With no transition assigned, a release does nothing.
        if(SetgameBtn != null)
        {
            // Any state other than Hide or Show is left untouched, so a release does nothing then.
            if(SetgameBtn.CurrentState == GUI3DTransition.States.Hide)
            {
                SetgameBtn.StartIntroTransition();
            }
            if(SetgameBtn.CurrentState == GUI3DTransition.States.Show)
            {
                SetgameBtn.StartOutroTransition();
            }
        }
    }
}
