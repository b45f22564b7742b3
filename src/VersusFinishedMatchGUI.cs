/*
 * Fills a finished versus match popup with both players' attempt counts and times and a win or
 * loss banner, and starts loading both players' data. Afterwards it asks VersusMatchDataManager to
 * remove that match.
 */
using UnityEngine;


public class VersusFinishedMatchGUI : MonoBehaviour
{		
	public GUI3DButton bragButton;
	public SocialFriendDataLoader friendDataLoader;
	public GUI3DText friendTime;
	public GUI3DText friendTries;
	public SocialFriendDataLoader playerDataLoader;
	public GUI3DText playerTime;
	public GUI3DText playerTries;
	public GUI3DText youWon;
	public GUI3DText youLost;

	GUI3DPopup popup;
	VersusMatchData matchData;
	
	
	public void Awake()
	{
		// The popup component must be on the same GameObject. Awake runs before OnEnable, so the
		// component is ready there.
		popup = GetComponent<GUI3DPopup>();
	}
	
	public void OnEnable()
	{
		if(popup.IsShowing)
		{			
			// The popup's first parameter must be a VersusMatchData. The match is removed only
			// after it has been displayed.
			matchData = (VersusMatchData)popup.Params[0];
			ShowMatchData();
			VersusMatchDataManager.RemoveFinishedMatches(new VersusMatchData[] { matchData }, null);
		}
	}
	void ShowMatchData()
	{	
		friendDataLoader.LoadFriend(matchData.ReceiverId);
		playerDataLoader.LoadPlayer();
		
		if(matchData.IsWonBySender())
		{
			youWon.SetVisible(true);
			youLost.SetVisible(false);
			bragButton.SetVisible(true);
		}
		else
		{
			youWon.SetVisible(false);
			youLost.SetVisible(true);
			bragButton.SetVisible(false);
		}
		bragButton.SetVisible(false);
		
		// Times arrive in milliseconds. Example: 83456 ms is 83.456 s, shown as 1:23.45 as
		// minutes, seconds and truncated hundredths. Anything under one second shows the dash
		// placeholder.
		float receiverTime = matchData.ReceiverEndTimeMs/1000f;
		friendTries.Text = matchData.ReceiverRetries.ToString() + " Attempts";
		if(receiverTime < 1)
		{
			friendTime.Text = "-:--.--";
		}
		else
		{
			friendTime.Text = string.Format("{0:0}:{1:00}.{2:00}", (int)(receiverTime/60), ((int)receiverTime)%60, ((int)(receiverTime*100))%100);
		}
		
		float senderTime = matchData.SenderEndTimeMs/1000f;
		playerTries.Text = matchData.SenderRetries.ToString() + " Attempts";
		if(senderTime < 1)
		{
			playerTime.Text = "-:--.--";
		}
		else
		{
			playerTime.Text = string.Format("{0:0}:{1:00}.{2:00}", (int)(senderTime/60), ((int)senderTime)%60, ((int)(senderTime*100))%100);
		}
		
	}
}
