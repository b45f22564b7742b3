using UnityEngine;

/// <summary>
/// Manage the GUI collected coins during the portal travel.
/// </summary>
public class PortalCollectedCoinsGUI : MonoBehaviorSingletonGUI3D<PortalCollectedCoinsGUI> {

	public GUI3DText text;
	int lastCoins;
	public GUI3DTransition transition;

	public void OnEnable() {
		// -1 forces the first update to write the text even when the count is zero.
		lastCoins = -1;
		UpdateCoins();
	}

	void Update(){
		UpdateCoins();
	}

	/// <summary>
	/// Updates the text that displays the collected coins.
	/// </summary>
	void UpdateCoins() {
		PlayerAvatar player = CharHelper.GetAvatar();

		//Sometimes this is null :(
		if(!player)
			return;

		int currentCoins = CharHelper.GetAvatarFlags().collectedCoinsPortal;
		// Text is only rebuilt when the portal coin count changes.
		if(lastCoins != currentCoins) {
			text.Text = string.Format("{0}", currentCoins);
			lastCoins = currentCoins;
		}
	}

	/// <summary>
	/// Prepares and shows the gameobject.
	/// </summary>
	public void Show() {
		transition.StartIntroTransition();
	}

	/// <summary>
	/// Hides the gameobject.
	/// </summary>
	public void Hide() {
		transition.StartOutroTransition();
	}
}
