/*
 * Serializable record of one versus reward: its type, item id and amount.
 */
using UnityEngine;
using System;

[System.Serializable]
public class VersusRewardData
{
	public RewardsManager.RewardType rewardType;
	public int	itemId;
	public int	amount;				
}
