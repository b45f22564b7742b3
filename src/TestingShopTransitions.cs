/*
 * At Start, registers a transition from GUI to GUI2 using the string GoGui and a restore
 * transition on GUI2 using Back, finding the GUI3DTransitionManager on this object if unassigned.
 */
using UnityEngine;

public class TestingShopTransitions : MonoBehaviour {

	public GUI3DTransitionManager TransitionManager;

	// Use this for initialization
	void Start () {
		if(TransitionManager == null) {
			TransitionManager = GetComponent<GUI3DTransitionManager>();
		}
		TransitionManager.AddTransition("GUI","GUI2","GoGui",true,true,true);
		TransitionManager.AddRestoreTransition("GUI2","Back",true,true);
	}
}
