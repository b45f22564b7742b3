/*
 * Each frame, once FredMobManager exists, asks FredMobCompletedMobs to check finished mobs against
 * the server. Until one has been shown, it also tries to open the MobFinished popup.
 */
using UnityEngine;

public class FinishedMobsManager : MonoBehaviour
{
	private bool finishedMobsShown;
	
	public void Update()
	{
		if ( !FredMobManager.Instance )
		{
			return;
		}
		UpdateFinishedMobs();
		if ( !finishedMobsShown )
		{
			TryToShowFinishedMobs();
		}
	}
	
	private void TryToShowFinishedMobs()
	{
		bool isSocialLoggedIn = SocialUtils.IsSocialLoggedIn();
		if ( isSocialLoggedIn )
		{
			FredMobRewardData mob;
			int mobIndex = FredMobCompletedMobs.GetNextFinishedAndCompletedAndValidatedMob(out mob);
			// The popup needs a social login, a mob index of 0 or more, the main-menu state and no
			// open popup; after it is shown once it is not tried again.
			if ( mobIndex >= 0 && MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == Loader.GetMainMenuLevelName() &&
				GUI3DPopupManager.Instance.CurrentPopup == null )
			{
				GUI3DPopupManager.Instance.ShowPopup("MobFinished");
				finishedMobsShown = true;
			}
		}
	}
	
	private void UpdateFinishedMobs()
	{
		FredMobCompletedMobs.CheckFinishedMobsAgainstServer();
	}
}
