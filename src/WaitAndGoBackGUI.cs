/*
 * Waits Timer seconds after enable, then leaves the screen on a fire press. Unless
 * ForceBackTransition is set, a completed active mission triggers the MissionComplete child's
 * LevelUpGUI and the BackTransition. Otherwise level progress is saved, the GUI call stack cleared
 * and NextTransition run.
 */
using UnityEngine;

public class WaitAndGoBackGUI : MonoBehaviour
{
	public float Timer = 2;

	public string BackTransition = "Back";
	public string NextTransition = "GoTryAgain";

	public bool ForceBackTransition;
	
	private float timer;
	private bool enableCheck;
	
	private void OnEnable()
	{
		timer = 0f;
		enableCheck = true;
	}
	
	private void Update()
	{
		MissionsManager mgr;

		if (enableCheck)
		{
			timer += MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
			if (Input.GetButton("Fire1") || GUI3DPadController.CheckPadFire())
			{
				// Presses before the wait ends are ignored and the check stays on; only a press
				// after Timer turns it off.
				if (timer >= Timer)
				{
					enableCheck = false;
					if (ForceBackTransition == false)
					{
						for (int i = 0; i < MonoBehaviorSingleton<MissionsManager>.Instance.GetActiveMissionsSlotsCount(); i++)
						{
							mgr = MonoBehaviorSingleton<MissionsManager>.Instance;
							Mission bonusMission = mgr.GetActiveMission(i);
							if (bonusMission != null && bonusMission.completed)
							{
								// Needs a sibling named "MissionComplete" with a LevelUpGUI; only
								// the first completed mission found is acted on.
								transform.parent.FindChild("MissionComplete").GetComponent<LevelUpGUI>().test();
								MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(BackTransition, false);
								return;
							}
						}
						MonoBehaviorSingleton<LevelUpManager>.Instance.Save();
						MonoBehaviorSingleton<GUI3DManager>.Instance.ClearCallStack();
						MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(NextTransition, false);
					}
					else
					{
						MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(BackTransition, false);
					}
				}
			}
		}
	}
}
