using UnityEngine;

/// <summary>
/// The mission-complete screen. test() is called as the results screen leaves for it with
/// missions completed: it stores the run's level progress (LevelUpManager.Save), which the results
/// screen does itself when it goes on without completed missions.
/// </summary>
public class LevelUpGUI : MonoBehaviour
{
	public void test()
	{
		MonoBehaviorSingleton<LevelUpManager>.Instance.Save();
	}
}
