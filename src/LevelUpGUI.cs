using UnityEngine;

/// <summary>
/// The mission-complete screen, which the result screen and the star missions lead to
/// (GoMissionComplete). test() stores the run's level and mission stars (LevelUpManager.Save) as a
/// tap leaves it, or the level-up screen, with a mission completed (WaitAndGoBackGUI).
/// </summary>
public class LevelUpGUI : MonoBehaviour
{
	public void test()
	{
		MonoBehaviorSingleton<LevelUpManager>.Instance.Save();
	}
}
