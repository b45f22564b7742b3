using UnityEngine;

/// <summary>
/// Shows the player's running score and a pop-up hint for large single gains. OnEnable caches the
/// avatar and its score and subscribes to score-add events, which OnDisable removes; Update copies
/// the score into ScoreText each frame. The hint's parent is hidden in versus modes. A call to
/// SetStartScale 1.5 seconds later turns the parent back on in other modes, or sets a larger start
/// scale in versus.
/// </summary>
public class ScoreGUI : MonoBehaviorSingletonGUI3D<ScoreGUI> {

    public GUI3DText ScoreHint;

    public GUI3DText ScoreText;

    GUI3DTransition transition;
    GUI3DPopFrontTransition hintTransition;

    public int threshold = 100;

    public int maxScore = 5000;

    PlayerAvatar player;

    PlayerAvatarScore playerScore;

    GameObject parent;

    protected override void Initialize() {
        transition = GetComponent<GUI3DTransition>();
    }

    public void OnEnable() {
        player = CharHelper.GetAvatar();

        playerScore = player.score;
        player.OnAvatarScoreAddEvent += OnAvatarScoreAdd;

        if(ScoreHint) {
            // Looks for the pop transition on the hint's parent first and falls back to the hint
            // itself.
            hintTransition = ScoreHint.transform.parent.GetComponent<GUI3DPopFrontTransition>();
            
            //Deprecated hierarchy before 2014-07-18
            if(hintTransition == null)
                hintTransition = ScoreHint.GetComponent<GUI3DPopFrontTransition>();

			if(!parent)
				parent = ScoreHint.transform.parent.gameObject;

			// A zero start scale makes the hint grow from nothing; in versus, SetStartScale later
			// raises it to 2.
			hintTransition.StartScale = Vector3.zero;


        }

		Invoke("SetStartScale", 1.5f);

        Show();

		if(GameModeManager.IsAnyVersusMode()){
			parent.SetActive(false);
		}

    }

	void SetStartScale(){

		if(GameModeManager.IsAnyVersusMode()){
			hintTransition.StartScale = Vector3.one * 2f;
		}

        if(parent && !GameModeManager.IsAnyVersusMode())
			parent.SetActive(true);

	}

    public void OnDisable() {
        player.OnAvatarScoreAddEvent -= OnAvatarScoreAdd;
    }

    void OnAvatarScoreAdd(int addedPoints) {
        if(ScoreHint != null && hintTransition != null) {
            // Gains below threshold show no hint at all.
            if(addedPoints < threshold) {
                return;
            } else {
				if(parent && !parent.activeInHierarchy)
					parent.SetActive(true);
				

                // The hint's size grows with the square of the gain relative to maxScore: with
                // 5000, a gain of 2500 gives t 0.5 and an end scale of 1.125, and the scale is
                // capped at 1.5.
                float t = Mathf.Clamp01(addedPoints / (float)maxScore);
                hintTransition.EndScale = Vector3.one * (1.0f + Mathf.Pow(t, 2) * 0.5f);
                hintTransition.Reset();
                hintTransition.StartIntroTransition(true);

                ScoreHint.Text = "" + addedPoints;
            }
        }
    }

    public void Update() {
        ScoreText.Number = playerScore.Score;
    }

    public void Show() {
        if(GameModeManager.ShowScore()) {
            gameObject.SetActive(true);
        }

        //Play animation
        if(transition) {
            transition.StartIntroTransition();
        }
    }

    public void Hide() {
        if(GameModeManager.ShowScore()) {
            gameObject.SetActive(false);
        }

        if(transition) {
            transition.StartOutroTransition();
        }
    }
}
