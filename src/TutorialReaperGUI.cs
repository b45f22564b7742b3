/*
 * Plays the tutorial's narrator panel. Show sets the description, picks a looping image sequence
 * for the step and starts the transitions. Update advances and animates the sequence on real time,
 * so it runs regardless of Time.timeScale. UpdateImage shows the frame at frameOffset, advances
 * the offset with wraparound and loads the next frame's time as the wait, while
 * UpdateImageInterpolation rotates the phone images toward that next frame in between. A blinking
 * tilde and a tap-to-continue prompt, which appears after three seconds, run alongside.
 */
using UnityEngine;


public class TutorialReaperGUI : MonoBehaviorSingletonGUI3D<TutorialReaperGUI>
{
    const float TIME_BETWEEN_FRAMES = 0.75f;
    const float TAP_TO_CONTINUE_SHOW_TIME = 3;
    const int TILDE_BLINK_RATE = 5;
    
    public GUI3DText descriptionText;
    public GUI3DTransition transition;
    public Transform tildeImage;

    public Transform ipadIdleImage;
    public Transform ipadTapImage;
    public Transform grimmyImage;
    public Transform adrenalineBarImage;
	
	public GUI3DTransition tapToContinueTransition;

    float lastTildeTime = 0;
    float showTime;

    int frameOffset = 0;
    float frameTime = 0;

    /// <summary>
    /// Stays null until the first Show, which keeps Update from touching the image sequence before
    /// then.
    /// </summary>
    ImageFrame[] frames = null;
    ImageFrame currentFrame;

    float frameDuration = 0;

    /// <summary>
    /// Indexed by the integer value of TutorialStepImage, so row order must match that enum. An
    /// empty row shows the grimmy image in place of a sequence.
    /// </summary>
    ImageFrame[][] framesTutorialStepImage = new ImageFrame[][]
    {
        new ImageFrame[0], //StepImage.None

		new ImageFrame[]{   new ImageFrame(ImageId.Idle, -20.0f), 
                            new ImageFrame(ImageId.Idle, 0.0f),
                            new ImageFrame(ImageId.Idle, 20.0f), 
                            new ImageFrame(ImageId.Idle, 0.0f)}, //StepImage.Tilt

		new ImageFrame[]{   new ImageFrame(ImageId.Idle, 0, -1.0f, 1.0f),  //StepImage.TiltBreak
							new ImageFrame(ImageId.Tap, 0, -1.0f, 1.0f)},
		
		new ImageFrame[]{   new ImageFrame(ImageId.Idle, 0.0f),
							new ImageFrame(ImageId.Tap, 0)}, //StepImage.Tap

		new ImageFrame[]{   new ImageFrame(ImageId.Idle, 0.0f, -1, 1, 0.35f),
							new ImageFrame(ImageId.Idle, 0.0f, -1, 1, 0.35f),
							new ImageFrame(ImageId.Tap, -5.0f, -1, 1, 0.175f), 
							new ImageFrame(ImageId.Idle, -20.0f, -1, 1, 0.525f), 
                            new ImageFrame(ImageId.Idle, -10.0f, -1, 1, 0.35f) }, //StepImage.TapBreak

		new ImageFrame[]{	new ImageFrame(ImageId.Idle, 0.0f), 
                            new ImageFrame(ImageId.Tap, 0.0f),
                            new ImageFrame(ImageId.Tap, 0.0f) }, //StepImage.TapHold

		new ImageFrame[]{	new ImageFrame(ImageId.AdrenalineBar, 273.5f)} //StepImage.ShakeAdrenalineBar
    };

    public void Show(string description, TutorialStepImage image)
    {
        Debug.Log(description + "       " + image);
        frameTime = Time.realtimeSinceStartup;
        frameOffset = 0;
        frames = framesTutorialStepImage[(int)image];
        descriptionText.Text = description;

        transition.StartIntroTransition();

		tapToContinueTransition.Reset();
        showTime = Time.realtimeSinceStartup;
        // Calling UpdateImage here shows the first frame at once instead of waiting out the
        // previous frameDuration.
        UpdateImage();
    }

    public void Update()
    {
        if (frames != null)
        {
            if (Time.realtimeSinceStartup > frameTime + frameDuration)
            {
                UpdateImage();
                frameTime = Time.realtimeSinceStartup;
            }

            UpdateImageInterpolation();
        }

        UpdateTilde();
		
        // Once three seconds have passed since Show, the intro transition is started again on
        // every Update.
        if(Time.realtimeSinceStartup > showTime + TAP_TO_CONTINUE_SHOW_TIME)
			tapToContinueTransition.StartIntroTransition();
    }

    void UpdateTilde()
    {
        // With a rate of 5, the tilde toggles every 0.2 s, giving a full on-off cycle of 0.4 s.
        if (Time.realtimeSinceStartup > lastTildeTime + (1.0f / TILDE_BLINK_RATE))
        {
            lastTildeTime = Time.realtimeSinceStartup;
            if (tildeImage.gameObject.activeSelf)
                tildeImage.gameObject.SetActive(false);
            else
                tildeImage.gameObject.SetActive(true);
        }
    }

    void UpdateImage()
    {
        if (frames.Length == 0)
        {
            ipadIdleImage.gameObject.SetActive(false);
            ipadTapImage.gameObject.SetActive(false);
            adrenalineBarImage.gameObject.SetActive(false);
            grimmyImage.gameObject.SetActive(true);
            return;
        }
        else
            grimmyImage.gameObject.SetActive(false);

        currentFrame = frames[frameOffset];
        Transform t = null;
        switch (currentFrame.id)
        {
            case ImageId.Idle:
                adrenalineBarImage.gameObject.SetActive(false);
                ipadTapImage.gameObject.SetActive(false);
                ipadIdleImage.gameObject.SetActive(true);
                t = ipadIdleImage;
                break;
            case ImageId.Tap:
                adrenalineBarImage.gameObject.SetActive(false);
                ipadTapImage.gameObject.SetActive(true);
                ipadIdleImage.gameObject.SetActive(false);
                t = ipadTapImage;
                break;
            case ImageId.AdrenalineBar:
                adrenalineBarImage.gameObject.SetActive(true);
                ipadTapImage.gameObject.SetActive(false);
                ipadIdleImage.gameObject.SetActive(false);
                t = adrenalineBarImage;
                break;            
        }
        t.localRotation = Quaternion.Euler(0, 0, currentFrame.rotation);
        t.localScale = new Vector3(currentFrame.scaleX, currentFrame.scaleY, 1);

        frameOffset++;
        if (frameOffset >= frames.Length)
            frameOffset = 0;

        // The wait loaded here is the next frame's time, so a frame's time is how long the step
        // into it takes. In the TapBreak row, once the Tap frame is shown the wait becomes 0.525
        // s. Values under 0.01 are raised to 0.01.
        frameDuration = frames[frameOffset].time;
        if (frameDuration < 0.01f)
            frameDuration = 0.01f;
    }

    void UpdateImageInterpolation()
    {
        if (frames.Length == 0)
            return;

        // Mathf.Lerp clamps delta to the range 0 to 1. Example: in the Tilt row, 0.375 s into the
        // 0.75 s step from -20 to 0, the rotation is -10. Only the two phone images are rotated,
        // so the adrenaline bar keeps the rotation UpdateImage gave it.
        float delta = (Time.realtimeSinceStartup - frameTime) / frameDuration;
        ImageFrame nextFrame = frames[frameOffset];

        float rotation = Mathf.Lerp(currentFrame.rotation, nextFrame.rotation, delta);

        ipadIdleImage.localRotation = ipadTapImage.localRotation = Quaternion.Euler(0, 0, rotation);
    }

    public void Hide()
    {
        transition.StartOutroTransition();
    }

    enum ImageId
    {
        Idle,
        Tap,
        AdrenalineBar,
    };

    /// <summary>
    /// One step of a sequence. The shorter constructors default the scale to 1 and the time to
    /// TIME_BETWEEN_FRAMES (0.75 s).
    /// </summary>
    struct ImageFrame
    {
        public ImageId id;
        public float rotation;
        public float scaleX; //Negative numbers flip the image along the X axis
        public float scaleY; //Negative numbers flip the image along the Y axis
        public float time;

        public ImageFrame(ImageId id, float rotation, float scaleX, float scaleY, float time)
        {
            this.id = id;
            this.rotation = rotation;
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            this.time = time;
        }

        public ImageFrame(ImageId id, float rotation, float scaleX, float scaleY)
        {
            this.id = id;
            this.rotation = rotation;
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            this.time = TIME_BETWEEN_FRAMES;
        }

        public ImageFrame(ImageId id, float rotation)
        {
            this.id = id;
            this.rotation = rotation;
            this.scaleX = 1;
            this.scaleY = 1;
            this.time = TIME_BETWEEN_FRAMES;
        }
    }
}
