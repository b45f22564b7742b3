using UnityEngine;

/// <summary>
/// Any instance that wakes up turns the static confirm flag on; nothing here turns it off.
/// </summary>
public class ShowConfirm : MonoBehaviour {
	public static bool ShowConfirmWin=false;
// Use this for initialization
	void Awake() {
		ShowConfirmWin = true;
	}

}
