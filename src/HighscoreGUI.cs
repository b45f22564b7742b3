/*
 * Shows how many points remain to beat the stored highscore, and once the score reaches it, swaps
 * the away panel for a new-highscore panel. It appears only when the mode shows score and a
 * nonzero highscore exists.
 */
using UnityEngine;

public class HighscoreGUI : MonoBehaviour
{
	GUI3DTransition transition;
	public GUI3DTransition awayHighScore;
	public GUI3DTransition newHighScore;
	public GUI3DText awayHighScoreText;
	
	int awayScore;
	int lastHighScore;
	
	PlayerAvatar player;
	
	bool isNewScore = false;
	
	public void Awake()
	{
		transition = GetComponent<GUI3DTransition>();
	}
	
	public void OnEnable()
	{
		isNewScore = false;
		player = CharHelper.GetAvatar();
		lastHighScore = player.score.Highscore;
		
		if (GameModeManager.ShowScore() && lastHighScore != 0) {
			Show();
		} else {
			Hide();
		}
	}
	
	public void Update()
	{
		if (!isNewScore) {
			// With highscore 5000 and score 4200 the text shows 800; once the gap reaches zero,
			// isNewScore flips and the text shows the score itself.
			awayScore = lastHighScore - player.score.Score;
		} else {
			awayScore = player.score.Score;
		}
		
		if (awayScore <= 0)	{
			isNewScore = true;
			newHighScore.StartIntroTransition();
			awayHighScore.StartOutroTransition();
		}
		
		if (GameModeManager.ShowScore()) {
			awayHighScoreText.Number = awayScore;
		} else {
			Hide();
		}
	}
	
	public void Show ()
	{
		transition.StartIntroTransition();
		awayHighScore.StartIntroTransition();
	}
	
	public void Hide ()
	{
		transition.StartOutroTransition();
	}
}
