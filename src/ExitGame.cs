/*
 * Polls each frame for the Escape key while the main-menu screen is active, and provides OnExit to
 * receive a popup result and test it for Yes.
 */
using UnityEngine;


public class ExitGame : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
		if (MonoBehaviorSingleton<GUI3DManager>.Instance.IsActive(Loader.GetMainMenuLevelName()))
        {
            if (Input.GetKeyDown(KeyCode.Escape) )
            {

            }

        }
	
	}
	
	void OnExit(GUI3DPopupManager.PopupResult res)
    {
        if (res == GUI3DPopupManager.PopupResult.Yes)
        {
        }
	}
}
