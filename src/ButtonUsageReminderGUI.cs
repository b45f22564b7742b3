/*
 * Shows a timed reminder on either the left or the right on-screen button. Showing one side intros
 * its transition and outros the other. The chosen button's scale then pulses along an animation
 * curve until it is pressed or hidden. Every Show call sets the shared hideTime countdown, and
 * Update calls Hide once it drops below zero.
 */
using UnityEngine;

public class ButtonUsageReminderGUI : MonoBehaviorSingletonGUI3D<ButtonUsageReminderGUI>
{


    public GUI3DTransition leftButtonTransition;
    public GUI3DButton leftButton;
    public GUI3DText leftText;

    public GUI3DTransition rightButtonTransition;
    public GUI3DButton rightButton;
    public GUI3DText rightText;

    public GUI3DText middleText;

    public AnimationCurve curve;
    public float blinkTime = 1.0f;

    bool leftBlink;
    Vector3 leftScale;
    float leftBlinkTime;


    bool rightBlink;
    Vector3 rightScale;
    float rightBlinkTime;

    float hideTime;

    public Transform JianTou;
    public Transform JianTou2;

    protected override void Initialize()
    {
        // Resting scales are the base that the blink curve multiplies and that a press or a new
        // Show restores.
        leftScale = leftButton.transform.localScale;
        rightScale = rightButton.transform.localScale;

        leftButton.PressEvent += OnLeftButtonPress;
        rightButton.PressEvent += OnRightButtonPress;

        // Default state is outroed
        rightButtonTransition.StartOutroTransition();
        leftButtonTransition.StartOutroTransition();
    }

    protected override void Destroy()
    {
        if (leftButton)
        {
            leftButton.PressEvent -= OnLeftButtonPress;
        }
        if (rightButton)
        {
            rightButton.PressEvent -= OnRightButtonPress;
        }
    }

    /// <summary>
    /// A press only stops the blink and restores the resting scale; the button stays shown and the
    /// hide countdown keeps running.
    /// </summary>
    void OnLeftButtonPress(GUI3DOnPressEvent evt)
    {
        if (leftBlink)
        {
    
            leftBlink = false;
            leftButton.transform.localScale = leftScale;
        }
    }

    void OnRightButtonPress(GUI3DOnPressEvent evt)
    {
        if (rightBlink)
        {
         
            rightBlink = false;
            rightButton.transform.localScale = rightScale;
        }
    }



    public void ShowLeft(string text, float hideTime)
    {
        leftButtonTransition.StartIntroTransition();
        rightButtonTransition.StartOutroTransition();
    
        // Restarting from the resting scale and zero elapsed time keeps a new reminder from
        // continuing a blink that was midway.
        leftButton.transform.localScale = leftScale;
        leftBlink = true;
        rightBlink = false;
        leftBlinkTime = 0;
        // This replaces any running countdown, so only the latest Show call's timeout decides when
        // both buttons hide.
        this.hideTime = hideTime;

        leftText.Text = text;

    }

    public void ShowRight(string text, float hideTime)
    {
        leftButtonTransition.StartOutroTransition();
        rightButtonTransition.StartIntroTransition();
    

        rightButton.transform.localScale = rightScale;
        leftBlink = false;
        rightBlink = true;
        rightBlinkTime = 0;
        this.hideTime = hideTime;
        middleText.transform.localScale = Vector3.one * .5f;

        // With a jetpack equipped the middle text is cleared and JianTou2 replaces JianTou;
        // otherwise JianTou is shown and the middle text is left as it was.
        if (AccelerationManager.equipJetpack)
        {
            middleText.Text = "";
            JianTou.gameObject.SetActive(false);
            JianTou2.gameObject.SetActive(true);
            
        }
        else {
            JianTou.gameObject.SetActive(true);
            JianTou2.gameObject.SetActive(false);
    
	}

        
    }



    public void ShowSprintReminder()
    {
        // Right-button reminder that hides itself after ten seconds.
        ShowRight("Hold", 10);
    }

    public void Hide()
    {
        // Clearing the flags freezes each button at whatever scale the curve last gave it.
        leftBlink = false;
        rightBlink = false;
  
        leftButtonTransition.StartOutroTransition();
        rightButtonTransition.StartOutroTransition();
    }


    public void Update()
    {
        UpdateButtons();
    }

    void UpdateButtons()
    {
        if (leftBlink)
        {
            leftBlinkTime += Time.deltaTime;
            // Elapsed time is divided by blinkTime before sampling: with blinkTime 1 and 0.25 s
            // elapsed, the scale is leftScale times curve.Evaluate(0.25).
            leftButton.transform.localScale = leftScale * curve.Evaluate(leftBlinkTime / blinkTime);

        }

        if (rightBlink)
        {
            rightBlinkTime += Time.deltaTime;
            rightButton.transform.localScale = rightScale * curve.Evaluate(rightBlinkTime / blinkTime);
        }

        // hideTime starts at 0, so the first frame drops it below zero and calls Hide once. It
        // then stays negative until a Show call sets a new timeout.
        if (hideTime >= 0)
        {
            hideTime -= Time.deltaTime;

            // Hide both buttons once the timeout has run out
            if (hideTime < 0)
            {
                Hide(); 
            }
        }
    }
}
