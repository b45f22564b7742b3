/*
 * Confirmation screen after a finished versus run. It shows the sender's time and loads the
 * receiver; Yes sends the match to the server and No goes to the try-again screen. waitingServer
 * is set from the send until the reply. While it is set, both buttons are blocked, and it makes a
 * reply count only once.
 */
using UnityEngine;

public class VersusMultiplayerSendMatchGUI : MonoBehaviour
{
	public GUI3DText timeText;
	public GUI3DButton buttonYes;
	public GUI3DButton buttonNo;
	public SocialFriendDataLoader friendDataLoader;

	private bool waitingServer;
	
	public void Awake()
	{
		this.buttonYes.ClickEvent  += this.OnButtonYesClick;
		this.buttonNo.ClickEvent   += this.OnButtonNoClick;
	}
	
	public void OnEnable()
	{
		// Fills the screen only in send-match mode once the run has ended.
		if( (GameModeManager.GetMode() == GameMode.VersusMultiplayerSendMatch) &&
		   MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusFinished
		   )
		{
			float t = MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusMultiplayer.matchData.SenderEndTimeMs / 1000.0f;
			// Milliseconds become m:ss.hh; for example, 83456 ms gives t = 83.456, shown as
			// 1:23.45.
			timeText.Text = string.Format("{0:0}:{1:00}.{2:00}", (int)(t/60),(int)(t)%60, (int)(t*100)%100);
			friendDataLoader.LoadFriend(MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusMultiplayer.matchData.ReceiverId);
		}
	}
	
	private void OnButtonYesClick(GUI3DOnClickEvent evt)
	{
		if (waitingServer) {
			return;
		}
		SendMatchToServer();
	}

	private void SendMatchToServer() {
		GUI3DPopupManager.Instance.ShowPopup("Processing");
		waitingServer = true;
		VersusMatchDataManager.SendMatchToServer(MonoBehaviorSingleton<VersusManager>.Instance.CurrentVersusMultiplayer.matchData, OnSendMatchResponse);
	}
	
	private void OnSendMatchResponse(bool res, string matchId) {
		// The reply is acted on only while the send is still marked as waiting.
		if (waitingServer) {
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
			waitingServer = false;
			if (res) {
				// Discount of the match, coin or gem
				if(PlayerAccount.GameData.AvailableMultiplayerMatchesCount <= 0) {
					PlayerAccount.GameData.PlayerHardCash -= PlayerAccount.GameData.MultiplayerMatchCostInGems;
				}
				PlayerAccount.GameData.IncrementPlayedMultiplayerMatchesCount();
				PlayerAccount.GameData.Save();
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadMainMenu", false);
			} else {
				// Ask the player to check the connection to the server
				string message = GUI3DLocalization.Instance.GetText("Popups", "NeedInternetToSendMatch", "!BAD_TEXT!");
				string header = GUI3DLocalization.Instance.GetText("Popups", "NoInternetTitle", "!BAD_TEXT!");
				GUI3DPopupManager.Instance.ShowPopup("Error", message, header);
			}
		}
	}
	
	private void OnButtonNoClick(GUI3DOnClickEvent evt)
	{
		if (waitingServer) {
			return;
		}
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusTryAgain", false);
	}
	
}
