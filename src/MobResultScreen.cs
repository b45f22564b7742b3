/*
 * Shows the won or lost text for the current mob fight and handles taps, pad presses and Escape on
 * this result screen. A first press snaps every still-running child ValueCounterGUI to its final
 * value. A later press, once all counters are disabled, opens a qualifying popup when the mob was
 * won. waitingPopup blocks input while a popup is open, and ignoreGoNext blocks it after the
 * play-again choice until the screen is enabled again.
 */
using UnityEngine;

public class MobResultScreen : MonoBehaviour {
	
	public GUI3DText mobWonText;
	public GUI3DText mobLostText;
	private ValueCounterGUI[] valueCounters;
	
	private bool waitingPopup = false;
	private bool ignoreGoNext = false;
	
	void OnEnable() {
		if (valueCounters == null) {
			valueCounters = GetComponentsInChildren<ValueCounterGUI>();
		}
		
		if (MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMobWon) {
			mobWonText.SetVisible(true);
			mobLostText.SetVisible(false);
		} else {
			mobWonText.SetVisible(false);
			mobLostText.SetVisible(true);
		}
		ignoreGoNext = false;
	}
	
	void Update() {
		if (valueCounters != null && !waitingPopup && !ignoreGoNext && (Input.GetButtonDown("Fire1") || GUI3DPadController.CheckPadFire() || Input.GetKeyDown(KeyCode.Escape))) {
			bool allValueCategoryNotDisabled = true;
			// SetFinalValue disables each counter, so on the next press the loop finds none
			// enabled and the flag stays true.
			foreach (ValueCounterGUI counter in valueCounters) {
				if (counter.enabled) {
					counter.SetFinalValue();
					allValueCategoryNotDisabled = false;
				}
			}
			if (allValueCategoryNotDisabled) {
				
				if (MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMobWon) {
					// Won
					waitingPopup = true;
					// QualifCurrent below QualifObjective picks the play-again popup; reaching the
					// objective picks the completed popup.
					if (MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.QualifCurrent < MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.QualifObjective) {
						// Fighting mob while still in qualifying round.
						GUI3DPopupManager.Instance.ShowPopup("MobQualifiedPlayAgain", OnMobQualifiedPlayAgainClose);
					} else {
						// Fighting mob after qualifying round.
						GUI3DPopupManager.Instance.ShowPopup("MobQualifiedCompleted", OnMobQualifiedClose);
					}
				}
			}
		}
	}
	
	private void OnMobQualifiedPlayAgainClose(GUI3DPopupManager.PopupResult popupResult) {
		// The guard makes a repeated close callback do nothing once the popup has already been
		// handled.
		if (waitingPopup) {
			waitingPopup = false;
			ignoreGoNext = true;
			if (popupResult == GUI3DPopupManager.PopupResult.Ok) {
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoHud", false);
				CameraFade.Instance.alphaColor = Color.white;
	            CameraFade.Instance.FadeOut(0.3f, OnFadeOutComplete);
			} else {
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadMainMenu", false);
			}
		}
	}
	
	/// <summary>
	/// Runs only after the white fade-out finishes, so the pause is lifted and the game reset while
	/// the screen is covered; the fade-in then reveals the new run.
	/// </summary>
	private void OnFadeOutComplete() {
		MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
        MonoBehaviorSingleton<GameLogic>.Instance.Reset();
		CameraFade.Instance.FadeIn(0.3f);
	}
	
	private void OnMobQualifiedClose(GUI3DPopupManager.PopupResult popupResult) {
		waitingPopup = false;
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadMainMenu", false);
	}
}
