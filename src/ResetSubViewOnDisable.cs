/*
 * Resets the linked subsection view every time this object becomes enabled.
 */
using UnityEngine;

public class ResetSubViewOnDisable : MonoBehaviour {

    public SubsectionBackButtonEnabler SubSection;

    void OnEnable()
    {
        if (SubSection != null)
        {
            SubSection.ResetView();
        }
    }
}
