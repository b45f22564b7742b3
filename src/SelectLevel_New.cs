/*
 * Shows details for the level in the static selectLevel. Each enable and each prev/next press
 * reloads its name, best score, number, three star missions with coin rewards, up to two special
 * missions and earned stars. The buttons share OnRelease, told apart by GameObject name. Prev/next
 * keep selectLevel within 1 to BlockMaxLevel and copy it to LevelStartPreferences. Start checks
 * stamina, then shows a warning or runs "GoNext".
 */
using UnityEngine;

public class SelectLevel_New : MonoBehaviour
{
	private void Awake()
	{
		// Handlers are attached once in Awake, with no matching removal.
		if (this.prevLevel != null)
		{
			this.prevLevel.ReleaseEvent += this.OnRelease;
		}
		if (this.nextLevel != null)
		{
			this.nextLevel.ReleaseEvent += this.OnRelease;
		}
		if (this.VIP != null)
		{
			this.VIP.ReleaseEvent += this.OnRelease;
		}
		// Tested with Unity's object truthiness, which treats a destroyed button as absent.
		if (this.startGame)
		{
			this.startGame.ReleaseEvent += this.OnRelease;
		}
	}

	private void Start()
	{
	}

	private void SetStar()
	{
		// Paints star numStar as won while numStar is below starNum, otherwise as lost. It then
		// reschedules itself by name after 0.4 seconds until three stars are done. For example,
		// starNum 2 gives won, won, lost. It needs numStar at 0 and at least three levelStar
		// entries.
		if (this.numStar < this.starNum)
		{
			this.levelStar[this.numStar].RefreshMaterial("RCG_InGame_1", "win_star_2");
		}
		else
		{
			this.levelStar[this.numStar].RefreshMaterial("RCG_InGame_1", "lost_star");
		}
		this.numStar++;
		if (this.numStar != 3)
		{
			base.Invoke("SetStar", 0.4f);
		}
	}

	private void InitData()
	{
		// Resetting numStar lets SetStar start again from the first star.
		this.numStar = 0;
		LevelDataInfo levelDataById = LevelsDataManager.Instance.GetLevelDataById(SelectLevel_New.selectLevel);
		this.starNum = LevelsDataManager.Instance.GetCurrentLevelStar("Level" + SelectLevel_New.selectLevel);
		for (int i = 0; i < this.levelStar.Length; i++)
		{
			// Star i is won when i + 1 is at most starNum. With starNum 1, only index 0 uses
			// win_star_2.
			if (i + 1 > this.starNum)
			{
				this.levelStar[i].RefreshMaterial("RCG_InGame_1", "lost_star");
			}
			else
			{
				this.levelStar[i].RefreshMaterial("RCG_InGame_1", "win_star_2");
			}
		}
		this.levelName.Text = levelDataById.Name;
		// The best score is truncated to an int and appended to a fixed label prefix.
		this.levelRecord.Text = "本关记录:" + (int)LevelsDataManager.Instance.CurrentLevelMaxScore;
		this.levelNum.Text = SelectLevel_New.selectLevel.ToString();
		// Each mission text uses TransformType's format string for its id, filled with that
		// mission's data value.
		this.levelMission_0.Text = string.Format(SelectLevelManager.TransformType(levelDataById.OneStarId), levelDataById.OneStarData);
		this.levelMission_1.Text = string.Format(SelectLevelManager.TransformType(levelDataById.TwoStarsId), levelDataById.TwoStarsData);
		this.levelMission_2.Text = string.Format(SelectLevelManager.TransformType(levelDataById.ThreeStarsId), levelDataById.ThreeStarsData);
		this.levelAward_0.Text = "X" + levelDataById.OneStarRewardCoins;
		this.levelAward_1.Text = "X" + levelDataById.TwoStarRewardCoins;
		this.levelAward_2.Text = "X" + levelDataById.ThreeStarRewardCoins;
		// The second special mission can show only if the first exists. Toggling the label parents
		// hides or shows whole rows.
		if (levelDataById.SpecialCondition1Id != DataIds.None)
		{
			this.levelSpecialMission_0.Text = string.Format(SelectLevelManager.TransformType(levelDataById.SpecialCondition1Id), levelDataById.SpecialCondition1Data);
			this.levelSpecialAward_0.Text = levelDataById.SpecialCondition1RewardCoins.ToString();
			if (levelDataById.SpecialCondition2Id != DataIds.None)
			{
				this.levelSpecialMission_1.Text = string.Format(SelectLevelManager.TransformType(levelDataById.SpecialCondition2Id), levelDataById.SpecialCondition2Data);
				this.levelSpecialAward_1.Text = levelDataById.SpecialCondition2RewardCoins.ToString();
				this.levelSpecialMission_1.transform.parent.gameObject.SetActive(true);
				this.levelSpecialAward_1.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				this.levelSpecialMission_1.transform.parent.gameObject.SetActive(false);
				this.levelSpecialAward_1.transform.parent.gameObject.SetActive(false);
			}
			this.levelSpecialMission_0.transform.parent.gameObject.SetActive(true);
			this.levelSpecialAward_0.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			this.levelSpecialMission_0.transform.parent.gameObject.SetActive(false);
			this.levelSpecialAward_0.transform.parent.gameObject.SetActive(false);
			this.levelSpecialMission_1.transform.parent.gameObject.SetActive(false);
			this.levelSpecialAward_1.transform.parent.gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		this.InitData();
	}

	private void OnDisable()
	{
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		// Buttons are matched by GameObject name, and the Vip button only logs.
		string name = evt.Target.name;
		if (name != null)
		{
			if (!(name == "LeftButton"))
			{
				if (!(name == "RightRutton"))
				{
					if (!(name == "Vip"))
					{
						if (name == "Start_Game")
						{
							// Reads CurrentLevelSelect, not selectLevel; prev/next set both to the
							// same value.
							LevelDataInfo levelDataById = LevelsDataManager.Instance.GetLevelDataById(LevelStartPreferences.CurrentLevelSelect);
							Debug.Log(string.Concat(new object[]
							{
								GameDataBase<GameData>.Instance.EndlessStrength,
								";",
								levelDataById.Strength,
								":",
								GameDataBase<GameData>.Instance.PlayerStrength
							}));
							// EndlessStrength skips the stamina check. Otherwise the level's
							// Strength cost must not exceed PlayerStrength; for example, 5 stamina
							// against a cost of 6 shows the warning.
							if (!GameDataBase<GameData>.Instance.EndlessStrength)
							{
								if (GameDataBase<GameData>.Instance.PlayerStrength < levelDataById.Strength)
								{
									GUI3DPopupManager.Instance.ShowPopup("StrengthWarn", "您的体力不足了,现在就前往体力供给站!", new GUI3DPopupManager.OnCloseCallback(this.Call));
								}
								else
								{
									GUI3DManager.Instance.ExecuteTransition("GoNext");
								}
							}
							else
							{
								GUI3DManager.Instance.ExecuteTransition("GoNext");
							}
						}
					}
					else
					{
						Debug.Log("Vip");
					}
				}
				else
				{
					Debug.Log("RightRutton");
					// Clamping keeps the index within 1 to BlockMaxLevel, so next on the last
					// level just reloads it.
					SelectLevel_New.selectLevel = Mathf.Clamp(SelectLevel_New.selectLevel + 1, 1, LevelsDataManager.Instance.BlockMaxLevel);
					LevelStartPreferences.SelectVersusSinglerPlayer(VersuslevelSelect.CurrentVersusData_);
					LevelStartPreferences.CurrentLevelSelect = SelectLevel_New.selectLevel;
					this.InitData();
				}
			}
			else
			{
				Debug.Log("LeftButton");
				SelectLevel_New.selectLevel = Mathf.Clamp(SelectLevel_New.selectLevel - 1, 1, LevelsDataManager.Instance.BlockMaxLevel);
				LevelStartPreferences.SelectVersusSinglerPlayer(VersuslevelSelect.CurrentVersusData_);
				LevelStartPreferences.CurrentLevelSelect = SelectLevel_New.selectLevel;
				this.InitData();
			}
		}
	}

	private void Call(GUI3DPopupManager.PopupResult result)
	{
		if (result == GUI3DPopupManager.PopupResult.Yes)
		{
			// Yes on the stamina warning fires StaminaManager's release handler with an empty
			// event.
			StaminaManager.OnRelease(new GUI3DOnReleaseEvent());
		}
	}

	public static int lastSelectLevel = -1;

	/// <summary>
	/// Static, so the chosen level survives the panel being disabled and re-enabled. It starts at
	/// 1.
	/// </summary>
	public static int selectLevel = 1;

	public GUI3DObject[] levelStar;

	public GUI3DText levelName;

	public GUI3DText levelRecord;

	public GUI3DText levelNum;

	public GUI3DButton prevLevel;

	public GUI3DButton nextLevel;

	public GUI3DButton VIP;

	public GUI3DText levelMission_0;

	public GUI3DText levelMission_1;

	public GUI3DText levelMission_2;

	public GUI3DText levelSpecialMission_0;

	public GUI3DText levelSpecialMission_1;

	public GUI3DText levelAward_0;

	public GUI3DText levelAward_1;

	public GUI3DText levelAward_2;

	public GUI3DText levelSpecialAward_0;

	public GUI3DText levelSpecialAward_1;

	public GUI3DButton startGame;

	/// <summary>
	/// The next star index SetStar paints.
	/// </summary>
	private int numStar;

	/// <summary>
	/// Stars earned on the current level, read in InitData.
	/// </summary>
	private int starNum;
}
