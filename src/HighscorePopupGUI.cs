/*
 * Pops a panel during a run when the score nears and then beats the stored highscore, each at most
 * once per run, with a progress bar of score against highscore. Update decides which popups are
 * wanted and shows one only while the panel transition is hidden; otherwise it refreshes the
 * progress of the one on screen.
 */
using System;
using UnityEngine;

public class HighscorePopupGUI : MonoBehaviour
{
	public GUI3DTransition hintTransition;
	public GUI3DTransition transition;
	public GUI3DObject Icon;
	public GUI3DObject IconBackground;
	
	public GUI3DText DescriptionText;
	public GUI3DText ProgressText;
	public GUI3DProgressBar ProgressBar;
	
	public int MinHighscoreToReport = 4000;
	public float NearHighscorePercent = 0.8f;
	
	private int lastScore;
	private bool showNearHighscore;
	private bool showNewHighscore;
	private bool showNearHighscoreDone;
	private bool showNewHighscoreDone;
	
	public void Awake()
	{
		// -1 is below any score, so the first frame never counts as a score drop.
		lastScore = -1;
	}
	
	public void Update()
	{
		int highscore = CharHelper.GetAvatar().score.Highscore;
		
		Debug.Log("highscore:"+highscore);
		
		// Highscores under the threshold never report; with the default of 4000, this also keeps
		// the division in UpdateProgress away from zero.
		if (highscore < MinHighscoreToReport) {
			return;
		}
		
		int currentScore = CharHelper.GetAvatar().score.Score;
		
		// A score lower than last frame's is taken as a new run, so both popups can fire again.
		if(currentScore < lastScore) {
			showNearHighscore = showNearHighscoreDone = false;
			showNewHighscore = showNewHighscoreDone = false;
		}
		
		// With highscore 5000 and the default 0.8, near means above 4000 and new means above 5000.
		// A new highscore clears the near flag, so the near popup is not queued behind it.
		bool isNearHighscore = currentScore > highscore * NearHighscorePercent;
		bool isNewHighscore = currentScore > highscore;
		
		if(isNewHighscore)
		{
			showNewHighscore = true;
			showNearHighscore = false;
		}
		else if(isNearHighscore)
		{
			showNearHighscore = true;
		}
		
		// Only one popup shows at a time: while the panel is not hidden its progress is refreshed,
		// and a waiting popup shows once the panel is hidden.
		if(IsShowing())
		{
			UpdateProgress();
		}
		else if(showNewHighscore && !showNewHighscoreDone)
		{
			ShowNewHighscore();
			showNewHighscoreDone = true;
		}
		else if(showNearHighscore && !showNearHighscoreDone)
		{
			ShowNearHighscore();
			showNearHighscoreDone = true;
		}
		
		lastScore = currentScore;
	}
	
	void ShowNewHighscore()
	{
		MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_MISSION_COMPLETE);
		DescriptionText.Text = GUI3DLocalization.Instance.GetText("Popups","NewHighscore","!BAD_TEXT!");
		UpdateIcon();
		UpdateProgress();
		
		transition.StartIntroTransition();
		
		hintTransition.StartTransition();
		
		MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_NEW_HIGHSCORE);
	}
	
	void ShowNearHighscore()
	{
		MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_MISSION_COMPLETE);
		DescriptionText.Text = GUI3DLocalization.Instance.GetText("Popups","Highscore","!BAD_TEXT!");
		UpdateIcon();
		UpdateProgress();
		
		transition.StartIntroTransition();
	}
	
	void UpdateProgress()
	{
		int currentScore = CharHelper.GetAvatar().score.Score;
		int highscore = CharHelper.GetAvatar().score.Highscore;
		
		// The score is clamped so the bar stops at 100 and the text reads 5000/5000 past the
		// highscore.
		if(currentScore > highscore) {
			currentScore = highscore;
		}
		
		ProgressBar.Progress = (int)(100f * currentScore / highscore);
		ProgressText.Text = string.Format("{0}/{1}", currentScore, highscore);
	}
	
	void UpdateIcon()
	{
	}
   
	public bool IsShowing()
	{
		return transition.CurrentState != GUI3DTransition.States.Hide;
	}
}
