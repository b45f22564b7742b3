/*
 * Plays a pop-in sound when the GUI3DPopFrontTransition on this object starts. It subscribes to
 * the transition's start event while enabled and unsubscribes when disabled. The sound is chosen
 * by which sound list is active: the in-game one is checked first, then the menu one, and with
 * neither active nothing plays.
 */
using UnityEngine;

public class PopFrontSound : MonoBehaviour {
	
	public GUI3DPopFrontTransition transition;
	
	void OnEnable() {
		if (transition == null) {
			transition = GetComponent<GUI3DPopFrontTransition>();
		}
		if (transition != null) { 
			transition.TransitionStartEvent += OnStartTransition;
			// Covers a transition that is already in its START state at enable time, whose start
			// the subscription above did not see.
			if (transition.CurrentState == GUI3DTransition.States.START) {
				PlaySound(transition.CurrentState);
			}
		}
	}
	
	void OnDisable() {
		if (transition == null) {
			transition = GetComponent<GUI3DPopFrontTransition>();
		}
		if (transition != null) { 
			transition.TransitionStartEvent -= OnStartTransition;
		}
	}
	
	void PlaySound(GUI3DTransition.States state) {
		if (state == GUI3DTransition.States.START) {
			if (MonoBehaviorSingleton<SoundManager>.Instance != null) {
				if (MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListInGame")) {
					MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdInGame>(SndIdInGame.SND_POP_IN);
				} else if (MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListMenu")) {
					MonoBehaviorSingleton<SoundManager>.Instance.PlayGui<SndIdMenu>(SndIdMenu.SND_MENU_POP_IN);	
				}
			}
		}
	}
	
	private void OnStartTransition(GUI3DOnTransitionStartEvent evt) {
		PlaySound(evt.Target.CurrentState);
	}
}
