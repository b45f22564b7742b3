/*
 * Drives a level-select grid. Every grandchild of this object is a button whose name encodes a
 * level number. Pressing one selects that level if it is unlocked, or the highest unlocked level
 * if not, then refreshes the select screen. Button handlers are attached on enable and removed on
 * disable.
 */
using UnityEngine;

public class VersuslevelSelect : MonoBehaviour
{
	public VersusSinglePlayerData CurrentVersusData;

	public static VersusSinglePlayerData CurrentVersusData_;

	GUI3DTransitionManager.OnTransitionExecEnd callbackTemp;

	void Awake()
	{
		// Copies the inspector data to a static field so other code can reach it without holding a
		// reference to this component.
		CurrentVersusData_ = CurrentVersusData;
	}


	void OnEnable ()
	{
		foreach (Transform child in transform)
		{
			foreach(Transform item in child)
			{
				// Each grandchild must carry a GUI3DInteractiveObject. Subscribing here and
				// unsubscribing in OnDisable keeps repeated enables from stacking handlers.
				item.GetComponent<GUI3DInteractiveObject>().ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(ReleaseEvent);
			}
		}
	}
	void OnDisable ()
	{
		foreach (Transform child in transform)
		{
			foreach(Transform item in child)
			{
				// Removal works because a new delegate with the same target and method compares
				// equal to the one added.
				item.GetComponent<GUI3DInteractiveObject>().ReleaseEvent -= new GUI3DInteractiveObject.OnReleaseEvent(ReleaseEvent);
			}

		}
		
		
	}



	void ReleaseEvent(GUI3DOnReleaseEvent evt)
	{
		// A button named "Level7" yields "7", which is then parsed to 7.
		string mm = evt.Target.name.Replace("Level", string.Empty);

		int levelNum = int.Parse(mm);

		if(LevelsDataManager.Instance.BlockMaxLevel >= levelNum)
		{
			//通过了的关卡直接打开
			LevelStartPreferences.SelectVersusSinglerPlayer(CurrentVersusData);
			LevelStartPreferences.CurrentLevelSelect = levelNum;
			
			SelectLevel_New.lastSelectLevel = SelectLevel_New.selectLevel;
			SelectLevel_New.selectLevel = levelNum;
		}else{
			LevelStartPreferences.SelectVersusSinglerPlayer(CurrentVersusData);
			LevelStartPreferences.CurrentLevelSelect = LevelsDataManager.Instance.BlockMaxLevel;
			
			SelectLevel_New.lastSelectLevel = SelectLevel_New.selectLevel;
			//没通过的关卡进入最高关卡
			SelectLevel_New.selectLevel = LevelsDataManager.Instance.BlockMaxLevel;
		}

		// The refresh receives the pressed number even when a lower unlocked level was selected
		// above.
		SelectLevelManager.Instance.SelectLevelRefresh(levelNum, true);
	}

	/// <summary>
	/// Sets up the same selection without a button press, defaulting to level 1.
	/// </summary>
	public void Init(int levelNum = 1)
	{
		LevelStartPreferences.SelectVersusSinglerPlayer(CurrentVersusData);
		LevelStartPreferences.CurrentLevelSelect = levelNum;
		SelectLevelManager.Instance.SelectLevelRefresh(levelNum, true);
	}
}
