/*
 * VersusEndData carries a versus result: win flag, star data, special conditions and rewards.
 * VersusEnd is a singleton screen that sets a fixed label text on initialization. RefeshEnd then
 * overwrites that text with the name of the first star's condition id, taken from the data passed
 * in. Only OneStarId is read from the data.
 */
using UnityEngine;

public class VersusEndData
{
	public bool IsVictory;
	public int SrarNo;


	public DataIds OneStarId;
	public DataIds TwoStarId;
	public DataIds ThreeStarId;

	public float OneStarData;
	public float OneStarTargetData;
	public float TwoStarData;
	public float TwoStarTargetData;
	public float ThreeStarData;
	public float ThreeStarTargetData;

	public DataIds SpecialCondition1Id;
	public float SpecialCondition1Data;
	public float SpecialCondition1TargetData;
	public DataIds SpecialCondition2Id;
	public float SpecialCondition2Data;
	public float SpecialCondition2TargetData;


	public int Special1ConditionPropRewardId;
	public int Special1ConditionPropRewardData;
	public int Special2ConditionPropRewardId;
	public int Special2ConditionPropRewardData;

	public float StarsCoinsRewardData;
	public float SpecialConditionCoinsRewardData;
}
public class VersusEnd : MonoBehaviorSingleton<VersusEnd>
{

	public GUI3DText OneStarId;

	// Use this for initialization
	protected override void Initialize () 
	{
		OneStarId.Text = "11111";
	}
	
	public void RefeshEnd(VersusEndData data)
	{
		// ToString on the enum gives its member name, for example "Get:Name Star".
		OneStarId.Text = "Get:" + data.OneStarId.ToString() + " Star";
	}
}
