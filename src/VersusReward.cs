/*
 * Shows the versus reward when enabled and runs the GoPlayNext transition on a fire press.
 */
using UnityEngine;

public class VersusReward : MonoBehaviour 
{
	public RewardGUI reward;
	
	public void OnEnable() 
	{
		if (VersusManager.Instance.IsVersusActive)
		{
			VersusRewardData rewardData;
		
			// reward1 applies to a first-time win and reward2 to any other case; nothing is shown
			// when no versus is active.
			if (VersusManager.Instance.CurrentVersusWonFirstTime)
			{
				rewardData = VersusManager.Instance.CurrentVersus.reward1;
			}
			else
			{
				rewardData = VersusManager.Instance.CurrentVersus.reward2;
			}
		
			this.reward.ShowReward(rewardData.rewardType, rewardData.itemId, rewardData.amount);
		}
	}
	//------------------------------------------------------
	
	public void Update()
	{
		if ((Input.GetButtonDown("Fire1")) || GUI3DPadController.CheckPadFire())
		{
			GUI3DManager.Instance.ExecuteTransition("GoPlayNext", false);
		}
	}
	//------------------------------------------------------
}
