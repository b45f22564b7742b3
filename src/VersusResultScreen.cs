/*
 * Titles the versus result as won or lost and, on a fire press with no popup open, moves on
 * according to the game mode. A single-player win leads to the reward screen and a send-match win
 * to sending the match, while a loss in either mode leads to another try. In reply matches, a win
 * first sends the reply to the server behind a Processing popup. A loss there tries again if the
 * receiver has retries left and otherwise loads the main menu.
 */
using UnityEngine;

public class VersusResultScreen : MonoBehaviour 
{
	public GUI3DText title;
	/// <summary>
	/// True between sending the reply and handling its response, and Update ignores input
	/// meanwhile.
	/// </summary>
	private bool waitingServer = false;
	
	public void OnEnable() 
	{
		// The table is loaded on every enable, before the title text is looked up in it.
		GUI3DLocalization.Instance.Load("VersusResultScreen");
		
		if (VersusManager.Instance.CurrentVersusWon)
		{
			this.title.SetText(GUI3DLocalization.Instance.GetText("VersusResultScreen", "TitleWon", "!BAD TEXT!"));
		}
		else
		{
			this.title.SetText(GUI3DLocalization.Instance.GetText("VersusResultScreen", "TitleLost", "!BAD TEXT!"));
		}
	}
	//------------------------------------------------------

	public void Update()
	{
		if (!this.waitingServer)
		{
			if (GUI3DPopupManager.Instance.CurrentPopup == null)
			{
				if ((Input.GetButtonDown("Fire1")) || GUI3DPadController.CheckPadFire())
				{
					// Other game modes ignore the press.
					switch(GameModeManager.GetMode())
	                { 
		                case GameMode.VersusSinglePlayer: 
		                    if (VersusManager.Instance.CurrentVersusWon)
			                {
				                GUI3DManager.Instance.ExecuteTransition("GoVersusReward", false);
			                } 
			                else
			                {
				                GUI3DManager.Instance.ExecuteTransition("GoTryAgain", false);
			                }
		                    break;
		                case GameMode.VersusMultiplayerSendMatch: 
		                    if (VersusManager.Instance.CurrentVersusWon)
			                {
				                GUI3DManager.Instance.ExecuteTransition("GoVersusMultiplayerSendMatch", false);
			                } 
			                else
			                {
				                GUI3DManager.Instance.ExecuteTransition("GoTryAgain", false);
			                }
		                    break;
		                case GameMode.VersusMultiplayerReplyMatch: 
			                if (VersusManager.Instance.CurrentVersusWon)
			                {
				                this.SendMatchReplyToServer();	
			                }
                            else if (VersusManager.Instance.CurrentVersusMultiplayer.matchData.GetReceiverRetriesLeft() > 0)
                            {
                                GUI3DManager.Instance.ExecuteTransition("GoTryAgain", false);
                            }
                            else
                            {
                                GUI3DManager.Instance.ExecuteTransition("LoadMainMenu", false);
                            }      
                            break;
	                }
				}
			}
		}
	}
	//------------------------------------------------------
	
	private void SendMatchReplyToServer()
	{
		GUI3DPopupManager.Instance.ShowPopup("Processing");
		
		// Set before the request is made, so a response delivered during the call is still handled
		// rather than ignored.
		this.waitingServer = true;
		VersusMatchDataManager.SendMatchReplyToServer(VersusManager.Instance.CurrentVersusMultiplayer.matchData, new VersusMatchDataManager.VersusSendMatchReplyResponse(this.OnSendMatchReplyResponse));
	}
	//------------------------------------------------------
	
	private void OnSendMatchReplyResponse(bool res)
	{
		// Acts only while waiting, so a response arriving after the flag was cleared is ignored.
		if (this.waitingServer)
		{
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
			this.waitingServer = false;
			// On failure the flag is already cleared, so once no popup is current a new press
			// sends the reply again.
			if (res)
			{
				GUI3DManager.Instance.ExecuteTransition("LoadMainMenu", false);
			}
			else
			{
                string errorMsg = GUI3DLocalization.Instance.GetText("Popups", "NeedInternetToSendMatch", "!BAD_TEXT!");
                string errorTitle = GUI3DLocalization.Instance.GetText("Popups", "NoInternetTitle", "!BAD_TEXT!"); 
                GUI3DPopupManager.Instance.ShowPopup("Error", errorMsg, errorTitle);
			}
		}
	}
	//------------------------------------------------------
	
	private void OnNoInternetPopupClose(GUI3DPopupManager.PopupResult result)
	{
		// Yes repeats the send with a new Processing popup, and any other result loads the main
		// menu.
		if (result == GUI3DPopupManager.PopupResult.Yes)
		{
			this.SendMatchReplyToServer();
		}
		else
		{
			GUI3DManager.Instance.ExecuteTransition("LoadMainMenu", false);
		}
	}
	//------------------------------------------------------
}
