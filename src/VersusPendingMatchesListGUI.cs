/*
 * Lists received, unfinished matches whose sender description is valid, and shows a notice when
 * there are none. Selecting a match stores it as the reply match, fades the menu music if it is
 * available, and loads the game.
 */
using UnityEngine;

public class VersusPendingMatchesListGUI : MonoBehaviorSingletonGUI3D<VersusPendingMatchesListGUI>
{
	public GUI3D gui3d;
	public SocialTextureLoader requestDispatcher;
	public VersusPendingMatchesListPageSlider pageSlider;
	public VersusPendingMatchesListPageButton nextButton;
	public VersusPendingMatchesListPageButton previousButton;
	public GUI3DText noPendingMatchesText;
	
	public void OnEnable () {
		if (gui3d.IsShowing) {
			ShowPendingMatches();
		}
	}
	
	// Get pending list.
	public void ShowPendingMatches() {
		VersusMatchListData matchList = VersusMatchListDataCache.GetMatchesList();
		
		VersusMatchData[] pendingMatches = matchList.GetReceivedAndNotFinishedMatchesWithDescription();
		
		// Matches whose sender description is not valid are dropped, so they neither show nor
		// count toward the empty check.
		pendingMatches = System.Array.FindAll(pendingMatches, x => x.GetSenderDescription().IsValid());
		
		pageSlider.Clear();
		
		foreach(VersusMatchData pm in pendingMatches) {
			if (pageSlider != null) {
				pageSlider.AddItem(pm);
			}
		}
		
		pageSlider.Refresh();
		
		if (pendingMatches.Length == 0) {
			noPendingMatchesText.SetVisible(true);
		} else {
			noPendingMatchesText.SetVisible(false);
		}
	}
	
	public void OnMatchSelected(VersusMatchData matchData) {
		// The match is stored before the transition so the game can start with it.
		LevelStartPreferences.SelectVersusMultiplayerReplyMatch(matchData);
		if (MonoBehaviorSingleton<MainMenuMusicMgr>.IsAvailable()) {
			MonoBehaviorSingleton<MainMenuMusicMgr>.Instance.FadeOut(0.35f);
		}
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadInGame", false);
	}
}
