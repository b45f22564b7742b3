/*
 * Drives the tutorial's button prompts. Each Show method activates one of three buttons, sets a
 * caption and a prompt string, and moves the jiantou marker to the matching buttonPos entry. It
 * also starts a blink on a button. Update then pulses the blinking button's scale and the arrow's
 * height from the same curve until that button is pressed or Hide runs. Initialize caches the
 * buttons' starting scales, which the Show methods, the press handlers and the blink all scale
 * from, so it must run before any of them.
 */
using UnityEngine;

public class TutorialButtonsGUI : MonoBehaviorSingletonGUI3D<TutorialButtonsGUI>
{
	public GUI3DTransition transition;
	public GUI3DButton leftButton;
	public GUI3DText leftText;
    public GUI3DButton MiddleButton;
	public GUI3DButton rightButton;
	public GUI3DText rightText;
	public GUI3DObject arrowObj;
	
	public AnimationCurve curve;
	public float blinkTime = 1.0f;
	
	
	/// <summary>
	/// Resting arrow position, set by the Show methods to 100 units above the shown button. Update
	/// multiplies only its y by the curve value, so with y 300 and a curve value of 1.1 the arrow
	/// sits at 330.
	/// </summary>
	Vector3 arrowPos;
	bool blinkLeft = false;
	Vector3 leftScale;
	float leftBlinkTime = 0.0f;
	bool blinkRight = false;
	Vector3 rightScale;
	float rightBlinkTime = 0.0f;


    public GUI3DTransition titleTransition;
    public GUI3DText Text;
    public Transform jiantou;
    public Transform hand;
    public Transform[] buttonPos;


	protected override void Initialize()
	{
		// Wire buttons
		leftButton.PressEvent += new GUI3DInteractiveObject.OnPressEvent(OnLeftButtonPress);
		rightButton.PressEvent += new GUI3DInteractiveObject.OnPressEvent(OnRightButtonPress);
		leftScale = leftButton.transform.localScale;		
		rightScale = rightButton.transform.localScale;		
	}
	
	
	protected override void Destroy()
	{
		// The Unity bool check skips buttons that are already destroyed. New delegate instances
		// still remove the handlers added in Initialize, because delegate equality compares target
		// and method.
		if(leftButton)
			leftButton.PressEvent -= new GUI3DInteractiveObject.OnPressEvent(OnLeftButtonPress);
		if(rightButton)
			rightButton.PressEvent -= new GUI3DInteractiveObject.OnPressEvent(OnRightButtonPress);
	}
	
	
	/// <summary>
	/// Pressing the blinking button stops its blink and restores the scale cached in Initialize.
	/// Presses while it is not blinking do nothing.
	/// </summary>
	void OnLeftButtonPress(GUI3DOnPressEvent evt)
	{
		if(blinkLeft)
		{
			blinkLeft = false;
			leftButton.transform.localScale = leftScale;
		}
	}
	
	
	void OnRightButtonPress(GUI3DOnPressEvent evt)
	{
		if(blinkRight)
		{
			blinkRight = false;
			rightButton.transform.localScale = rightScale;
		}
	}
	
	
	// Show only the left button
	public void ShowLeft(string text)
	{
        Debug.Log("显示左边→_→");
        transition.StartIntroTransition();
		leftButton.gameObject.SetActive(true);
		rightButton.gameObject.SetActive(false);
        MiddleButton.gameObject.SetActive(false);
        leftButton.transform.localScale = leftScale;
		arrowObj.transform.localPosition = arrowPos = leftButton.transform.localPosition + Vector3.up * 100.0f;
		leftBlinkTime = 0.0f;
		blinkLeft = true;
		blinkRight = false;
		leftText.Text = text;
        hand.gameObject.SetActive(false);
        // Text may be unassigned, so the prompt string is only written when it exists.
        if (Text != null)
            Text.Text = "点击刹车按钮";
        titleTransition.gameObject.SetActive(false);
        // ShowLeft, ShowMiddle and ShowRight index buttonPos with 0, 1 and 2, so it needs at least
        // three entries.
        jiantou.localPosition = buttonPos[0].localPosition;
        jiantou.gameObject.SetActive(true);
	}


    public void ShowMiddle(string text)
    {
        Debug.Log("显示左边→_→");
        transition.StartIntroTransition();
        MiddleButton.gameObject.SetActive(true);
        leftButton.gameObject.SetActive(false);
        rightButton.gameObject.SetActive(false);
    
        leftButton.transform.localScale = leftScale;
        arrowObj.transform.localPosition = arrowPos = leftButton.transform.localPosition + Vector3.up * 100.0f;
        leftBlinkTime = 0.0f;
        blinkLeft = true;
        blinkRight = false;
        leftText.Text = text;
        hand.gameObject.SetActive(false);
        if (Text != null)
            Text.Text = "点击跳跃按钮";
        titleTransition.gameObject.SetActive(false);
        jiantou.localPosition = buttonPos[1].localPosition;
        jiantou.gameObject.SetActive(true);
    }

    // Show only the right button
    public void ShowRight(string text)
	{
        Debug.Log("显示右边→_→");
        transition.StartIntroTransition();
        leftButton.gameObject.SetActive(false);
		rightButton.gameObject.SetActive(true);
        MiddleButton.gameObject.SetActive(false);
        rightButton.transform.localScale = rightScale;
		arrowObj.transform.localPosition = arrowPos = rightButton.transform.localPosition + Vector3.up * 100.0f;
		rightBlinkTime = 0.0f;
		blinkLeft = false;
		blinkRight = true;
		rightText.Text = text;
        hand.gameObject.SetActive(false);
        titleTransition.gameObject.SetActive(false);
        if (Text != null)
            Text.Text = "点击加速按钮";
        titleTransition.gameObject.SetActive(false);
        jiantou.localPosition = buttonPos[2].localPosition;
        jiantou.gameObject.SetActive(true);
    }
	
	
	// Hide buttons and return to reaper's descriptions
	public void Hide()
	{

		leftButton.gameObject.SetActive(false);
		rightButton.gameObject.SetActive(false);
		arrowObj.gameObject.SetActive(false);
        MiddleButton.gameObject.SetActive(false);
        jiantou.gameObject.SetActive(false);
        

        blinkLeft = false;
        blinkRight = false;
        // Besides the blink state, Hide clears the static brake and jump flags on
        // AccelerationManager.
        AccelerationManager.brake = false;
        AccelerationManager.jump = false;
        transition.StartOutroTransition();
	}
	
    public void Update()
    {
        if(blinkLeft)
        {
            leftBlinkTime += Time.deltaTime;
            // The timer keeps growing with no wrap here, so once time passes blinkTime the result
            // depends on how the curve's wrap mode extends it. With blinkTime 1, at 0.5 s the
            // scale is leftScale times curve(0.5).
            leftButton.transform.localScale = leftScale * curve.Evaluate(leftBlinkTime / blinkTime);
			arrowObj.transform.localPosition = new Vector3(arrowPos.x, arrowPos.y * curve.Evaluate(leftBlinkTime / blinkTime), arrowPos.z);
        }

        if(blinkRight)
        {
            rightBlinkTime += Time.deltaTime;
            rightButton.transform.localScale = rightScale * curve.Evaluate(rightBlinkTime / blinkTime);
			arrowObj.transform.localPosition = new Vector3(arrowPos.x, arrowPos.y * curve.Evaluate(rightBlinkTime / blinkTime), arrowPos.z);
        }
    }
	
	
}
