/*
 * Fills the difficulty popup with a hint about the next difficulty unlock. It clears the text and
 * star, then scans levels from the one after CurrentLevel up to 8 for the first UnlockDiffLevel
 * bonus reward. The first match sets the localized message for Normal, Hard or Nightmare, shows
 * the star and writes that level number. With no match, the fields stay empty.
 */
using System;
using UnityEngine;

public class SelectDifficultyPopup : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.LevelUnlockText != null)
		{
			this.LevelUnlockText.Text = string.Empty;
		}
		if (this.LevelNum != null)
		{
			this.LevelNum.Text = string.Empty;
		}
		if (this.LevelStar != null)
		{
			this.LevelStar.SetVisible(false);
		}
		int currentLevel = MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel;
		// For example, at CurrentLevel 3 it checks levels 4 through 8. At 8 or above, the loop
		// never runs.
		for (int i = currentLevel + 1; i < 9; i++)
		{
			RewardsManager.Reward bonusReward = MonoBehaviorSingleton<RewardsManager>.Instance.GetBonusReward(i);
			if (bonusReward != null && bonusReward.Type == RewardsManager.RewardType.UnlockDiffLevel)
			{
				DifficultyType difficultyType = bonusReward.Difficulty;
				// Any other difficulty leaves the text empty but still shows the star and level
				// number.
				if (difficultyType != DifficultyType.Normal)
				{
					if (difficultyType != DifficultyType.Hard)
					{
						if (difficultyType == DifficultyType.Nightmare)
						{
							this.LevelUnlockText.Text = GUI3DLocalization.Instance.GetText("Popups", "NightmareLevelUnlock", "!BAD_TEXT!");
						}
					}
					else
					{
						this.LevelUnlockText.Text = GUI3DLocalization.Instance.GetText("Popups", "HardLevelUnlock", "!BAD_TEXT!");
					}
				}
				else
				{
					this.LevelUnlockText.Text = GUI3DLocalization.Instance.GetText("Popups", "NormalLevelUnlock", "!BAD_TEXT!");
				}
				if (this.LevelStar != null)
				{
					this.LevelStar.SetVisible(true);
				}
				this.LevelNum.Number = i;
				break;
			}
		}
	}

	public GUI3DText LevelUnlockText;

	public GUI3DText LevelNum;

	public GUI3DObject LevelStar;
}
