/*
 * Listens for the Fnish event of the ActionBar on the same object and, when the avatar's current
 * score ties or beats its high score, sets MyRank's friend-score update flag.
 */
using UnityEngine;

public class LeaderboardRefresh : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
														
	public void OnEnable()
	{
		GetComponent<ActionBar>().Fnish += new ActionBar.FnishAction(OnFinalValueReached);
	}
	
	public void OnDestroy()
	{
		GetComponent<ActionBar>().Fnish -= new ActionBar.FnishAction(OnFinalValueReached);
	}
	
	public void OnFinalValueReached()
	{
		if(CharHelper.Available)
		{
			int isscore = CharHelper.GetAvatar().score.Score;
			Debug.Log(isscore + "           " + CharHelper.GetAvatar().score.Highscore);
			if(isscore >= CharHelper.GetAvatar().score.Highscore)
			{
				MyRank.isShouldUpdateFriendScore = true;
			}
		}
	}
}
