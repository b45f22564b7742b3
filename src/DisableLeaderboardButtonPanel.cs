/*
 * Declares a MonoBehaviour whose OnEnable handler does nothing.
 */
using UnityEngine;

public class DisableLeaderboardButtonPanel : MonoBehaviour {
	
	void OnEnable () {
	}
}
