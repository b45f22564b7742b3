using UnityEngine;

/// <summary>
/// "Count down when game resume selected"
/// </summary>
public class ResumeCountDownGUI : MonoBehaviorSingletonGUI3D<ResumeCountDownGUI> {

    const int DURATION = 3;

    /// <summary>
    /// Speeds the countdown up, so the three steps take 3 / 1.25 = 2.4 seconds.
    /// </summary>
    const float TIME_MULTIPLIER = 1.25f;

    //UI for count down
    public GUI3DTransition transition;
    public GUI3DText text;
    Transform textTransform;



    //whether showing count down
    bool counting;
    //hold count down time left (when 0,stop)
    float countdown;

    float startingScale;

    public void Start() {
        textTransform = text.transform;
        startingScale = textTransform.localScale.x;
    }

    public bool IsCounting(){
        return counting;
    }

    /// <summary>
    /// When clicked resume after pause,star showing count down
    /// </summary>
    public void ResumeGame() {
        counting = true;
        countdown = DURATION;
        transition.StartIntroTransition();
        // Resets the scale and text, since a previous countdown may have left them shrunk.
        textTransform.localScale = Vector3.one * startingScale;
        text.Text = DURATION.ToString();
    }

    /// <summary>
    /// Update count down UI
    /// </summary>
    public void Update() {
        if(counting == true) {
            // Uses the GUI manager's delta time, as the game is paused while this runs.
            countdown -= MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime * TIME_MULTIPLIER;
            // Skip input ends the countdown early; both paths clear the pause.
            if(countdown <= 0 || AvatarInput.IsSkipPressed()) {
                transition.StartOutroTransition();
                counting = false;

                MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
            } else {
                int finalCount = Mathf.CeilToInt(countdown);
                text.Text = finalCount.ToString();
                // The digit shrinks toward half size within each second; at countdown 2.6 the
                // digit is 3 and the lerp factor is 0.4.
                textTransform.localScale = Vector3.one * Mathf.Lerp(startingScale, 0.50f * startingScale, finalCount - countdown);
            }
        }
    }
}
