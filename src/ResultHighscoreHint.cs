/*
 * When the score counter reaches its final value and the avatar's score ties or beats its high
 * score, flags a friend-score update and starts the hint transition.
 */
using UnityEngine;

public class ResultHighscoreHint : MonoBehaviour
{
   
	public ValueCounterGUI scoreCounter;
	public GUI3DTransition hintTransition;
	
	private bool attached;

	public void OnEnable()
	{
		// attached stops repeated enables from adding the handler more than once; OnDestroy
		// removes it.
		if(scoreCounter && !attached)
		{
			scoreCounter.OnFinalValueReachedEvent += OnFinalValueReached;
		}
		attached = true;
	}
	
	public void OnDestroy()
	{
		if(scoreCounter)
		{
			scoreCounter.OnFinalValueReachedEvent -= OnFinalValueReached;
		}
	}
	
	public void OnFinalValueReached(ValueCounterGUI scoreGUI)
	{
			if(CharHelper.Available)
			{
				int isscore = CharHelper.GetAvatar().score.Score;
				if(isscore >= CharHelper.GetAvatar().score.Highscore)
				{
					MyRank.isShouldUpdateFriendScore = true;
					hintTransition.StartTransition();
				}
			}
	}
}
