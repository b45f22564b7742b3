/*
 * Creates itself on first access as a singleton GameObject and loads the locale-specific level
 * table. It keeps level progress in PlayerPrefs: the highest unlocked level, the highest passed
 * level, per-level best scores and per-level star counts. Progress values are capped at MaxLevel.
 */
using UnityEngine;

public class LevelsDataManager : MonoBehaviour {

	public const int MaxLevel = 24;

	static LevelsDataManager instance;

	LevelDataInfo[] LevelsDataInfo;

	/// <summary>
	/// Creating the object here also runs Init, so the level table is loaded before any other
	/// member can use it.
	/// </summary>
	public static LevelsDataManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("LevelsDataManager").AddComponent<LevelsDataManager>();

				instance.Init();
			}
			return instance;
		}
	}

	//最高开启关卡
	public int BlockMaxLevel
	{
		get{
			return PlayerPrefs.GetInt("blockMaxLevel", 1);
		}
		// The stored value only ever goes up, and the same value is mirrored to "CJPassMaxLevels".
		// Anything above 24 is saved as 24, so setting 30 stores 24.
		set{
			if(value <= LevelsDataManager.MaxLevel)
			{
				if(value > PlayerPrefs.GetInt("blockMaxLevel", 1))
				{
					PlayerPrefs.SetInt("blockMaxLevel", value);
					PlayerPrefs.SetInt("CJPassMaxLevels", value);
				}
			}
			else
			{
				PlayerPrefs.SetInt("blockMaxLevel", LevelsDataManager.MaxLevel);
				PlayerPrefs.SetInt("CJPassMaxLevels", LevelsDataManager.MaxLevel);
			}
		}
	}


	//最高通过的关卡
	public int PassMaxLevel
	{
		get{
			return PlayerPrefs.GetInt("MaxPassedLevel", 0);
		}
		// Equal values are accepted, and values above MaxLevel are capped at 24.
		set{
			if(value <= LevelsDataManager.MaxLevel)
			{
				if(value >= PlayerPrefs.GetInt("MaxPassedLevel", 0))
				{
					PlayerPrefs.SetInt("MaxPassedLevel", value);
				}
			}
			else
			{
				PlayerPrefs.SetInt("MaxPassedLevel", LevelsDataManager.MaxLevel);
			}
		}
	}

		//当前关最高分数
	public float CurrentLevelMaxScore{
		// The key follows the currently selected level, so level 5 reads "Level5MaxScore". Only a
		// higher score replaces the stored one.
		get{
			return PlayerPrefs.GetFloat("Level" + LevelStartPreferences.CurrentLevelSelect + "MaxScore" , 0.0f);
		}
		set{
			if(value > PlayerPrefs.GetFloat("Level" + LevelStartPreferences.CurrentLevelSelect + "MaxScore" , 0.0f))
			{
				PlayerPrefs.SetFloat("Level" + LevelStartPreferences.CurrentLevelSelect + "MaxScore" , value);

				Debug.Log("Current Level New MaxScore" + PlayerPrefs.GetFloat("Level" + LevelStartPreferences.CurrentLevelSelect + "MaxScore" , 0.0f));
			}else{
				Debug.Log("Current Level Old MaxScore" + PlayerPrefs.GetFloat("Level" + LevelStartPreferences.CurrentLevelSelect + "MaxScore" , 0.0f));
			}
		}
	}

	void Init()
	{
		LevelsDataInfo = ItemsLoader.Load<LevelDataInfo>("Versus/" + ConfigParams.Instance.locale + "/LevelsData");
	}

	/// <summary>
	/// Ids start at 1, so id 3 returns element 2. Ids above the table length return null.
	/// </summary>
	public LevelDataInfo GetLevelDataById(int id)
	{
		if(id <= LevelsDataInfo.Length)
		{
			return LevelsDataInfo[id - 1];
		}

		return null;
	}

	public int GetCurrentLevelStar(string id)
	{
		return PlayerPrefs.GetInt(id + "GetedStar", 0);
	}

	public int GetLevelsTotalStars()
	{
		int num = 0;
		// Sums the saved stars for levels 1 through BlockMaxLevel. With BlockMaxLevel at 3, that
		// adds Level1, Level2 and Level3 GetedStar.
		for(int i = 1; i <= BlockMaxLevel; i++)
		{
			num += GetCurrentLevelStar("Level" + i);
		}
		return num;
	}

	/// <summary>
	/// 刚通关的者一关之前不能包含这一关，都初始化
	/// </summary>
	public void InitLevesStar(int thisLevelBeforClear)
	{
		// The level passed in is excluded, so an argument of 4 resets levels 1, 2 and 3 only.
		for(int i = 1; i < thisLevelBeforClear; i++)
		{
			PlayerPrefs.SetInt("Level" + i + "GetedStar", 0);
			Debug.Log("Level" + i + "GetedStar Init");
		}
	}
}
