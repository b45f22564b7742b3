/*
 * Friend list slider that forwards its refresh and queue clearing to the friend picker singleton.
 */
using UnityEngine;

public class VersusMultiplayerSelectFriendPageSlider : GUI3DPooledPageSlider<VersusFriendData, VersusMultiplayerSelectFriendPage>
{
	public override void OnRefresh() {
		VersusMultiplayerSelectFriendGUI.Instance.OnSlide ();
	}

	public override void OnPreRefresh() {

	}

	public void ClearQueue() {
		VersusMultiplayerSelectFriendGUI.Instance.ClearRequestQueue ();
	}
}
