/*
 * Shows or hides two badge objects each time the component is enabled. The achievement badge is
 * shown when an unfinished achievement is ready to claim, and the upgrade badge when the player
 * can afford an upgrade. Both checks stop at the first match and are not re-run until the next
 * enable.
 */
using UnityEngine;

public class AchieveUpgradeFlag : MonoBehaviour 
{

	public GUI3DObject achieveFlag;

	public GUI3DObject UpgradeFlag;

	void OnEnable () 
	{
		if(achieveFlag)
		{
			achieveFlag.gameObject.SetActive(CheckAchieve());
		}
		if(UpgradeFlag)
		{
			UpgradeFlag.gameObject.SetActive(CheckUpgrade());
		}

	}

	/// <summary>
	/// True when some unfinished achievement has a level below 3 and a current count at or above
	/// its target, for example a count of 10 against a target of 10.
	/// </summary>
	bool CheckAchieve()
	{
		AchieveInfo[] achieveData = MissionAchieveManager.Instance.GetNotFnishAchieve().ToArray();
		for(int i = 0; i < achieveData.Length; i++)
		{
			RtnInfo rtn = TranslatorText.GetAchieveDataByID(achieveData[i], false);
			if(rtn.level < 3 && rtn.numData >= rtn.numTarget)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Items with a price of zero or less never count. Otherwise an item priced 500 counts once
	/// soft cash reaches 500.
	/// </summary>
	bool CheckUpgrade()
	{
		ItemInfo[] itemInfos = MonoBehaviorSingletonCreate<Shop>.Instance.GetItemsByType("Upgrade");
		for(int i = 0; i < itemInfos.Length; i++)
		{
			if(itemInfos[i].GetPrice() > 0 && itemInfos[i].GetPrice() <= GameDataBase<GameData>.Instance.PlayerSoftCash)
			{
				return true;
			}
		}
		return false;
	}

	void Start () 
	{
		
	}

	void Update ()
	{
	
	}
}
