using UnityEngine;

/// <summary>
/// The mission-complete screen, which the result screen and the star missions lead to
/// (GoMissionComplete). When the run's mission stars raised the level to one whose bonus
/// (RewardsManager.GetBonusReward) unlocks a difficulty, it goes on to the LevelUnlock screen.
/// test() stores the run's level and mission stars (LevelUpManager.Save), the completed missions
/// leaving their slots, as a tap leaves it, or the level-up screen, with a mission completed
/// (WaitAndGoBackGUI).
/// </summary>
public class LevelUpGUI : MonoBehaviour
{
	private void OnEnable()
	{
		// Only as a transition shows this screen: the scene's load wakes it too, before it hides it.
		int level = MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel;
		if (level <= GameDataBase<GameData>.Instance.Level || MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ActiveGUI != name)
		{
			return;
		}
		RewardsManager.Reward reward = MonoBehaviorSingleton<RewardsManager>.Instance.GetBonusReward(level);
		if (reward.Type == RewardsManager.RewardType.UnlockDiffLevel)
		{
			test();
			LevelUnlockGUI.Instance.SetReward(reward);
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoLevelUnlock", true);
		}
	}

	public void test()
	{
		MonoBehaviorSingleton<MissionsManager>.Instance.RetireCompletedMissions();
		MonoBehaviorSingleton<LevelUpManager>.Instance.Save();
	}
}
