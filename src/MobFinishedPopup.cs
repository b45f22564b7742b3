/*
 * Shows the reward for the next finished mob when the popup opens, and grants it when the popup
 * closes, whatever the close result.
 */
using UnityEngine;

public class MobFinishedPopup : MonoBehaviour
{
	public RewardGUI mobReward;

	private GUI3DPopup popup;

	private int mobId;

	private FredMobRewardData mobRewardData;

	public void OnEnable()
	{
		if (popup == null)
		{
			popup = GetComponent<GUI3DPopup>();
		}
		popup.CloseEvent += OnPopupClosed;
		// A negative id means no mob is pending, and the close handler then does nothing.
		mobId = FredMobCompletedMobs.GetNextFinishedAndCompletedAndValidatedMob(out mobRewardData);
		if (mobId >= 0)
		{
			mobReward.ShowMobReward(mobRewardData);
		}
	}

	private void OnDisable()
	{
		if (popup != null)
		{
			popup.CloseEvent -= OnPopupClosed;
		}
	}

	private void OnPopupClosed(GUI3DPopupManager.PopupResult res)
	{
		if (mobId >= 0)
		{
			FredMobPrizeNotification.ClearFredMobChallengePrizeNotification();
			RewardsManager.AddRewardToInventory(mobRewardData);
			FredMobCompletedMobs.RemoveCompletedMob(mobId);
		}
	}
}
