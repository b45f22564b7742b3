/*
 * Base behaviour for one tutorial step. When enabled, it either starts the step at once or pauses
 * the game, dims the lighting and shows a sequence of text pages, which may be preceded by a
 * success or failure message from the previous step. Update advances the pages on a debounced tap,
 * key or pad press, then restores the scene, shows at most one button and starts the step's hooks.
 * After that it runs OnTutorialStepUpdate every frame and checks OnEvaluateEnd until the step
 * completes once. Subclasses supply their progress tracking through the virtual hooks.
 */
using System;
using UnityEngine;

/// <summary>
/// One page of tutorial text: a localisation id and the image shown with it.
/// </summary>
[Serializable]
public class TutorialStepText
{
    public string text;
    public TutorialStepImage image;
}

public class TutorialStep : MonoBehaviour
{
    private const float MIN_TIME_BETWEEN_TEXTS = 0.35f;
    private const float SCREEN_BRIGHTNESS = 0.3f;

    public string progressTitle;
    public MissionIconType progressBarIcon;
    public string progressBarText = string.Empty;
    public TutorialStepImage lastStepOkImage;
    public TutorialStepImage stepFailImage;
    public string lastStepOkText = "XXX-LastStepOk";
    public string stepFailText = "XXX-StepFail";
    public bool lastStep;
    public string segmentId;
    public TutorialStepText[] texts;
    public bool showLeftButton;
    public bool showRightButton;
    public bool showMiddleButton;
    public string buttonText;

    /// <summary>
    /// Latches the first true EvaluateEnd so completion effects run once.
    /// </summary>
    private bool completed;
    private bool stepEnabled;
    /// <summary>
    /// True while the text pages are still on screen; the step's hooks run only after it clears.
    /// </summary>
    private bool waitingTexts;
    /// <summary>
    /// Index into texts of the page currently shown.
    /// </summary>
    private int textOffset;
    /// <summary>
    /// Outcome of the previous step; while it is not None, the next accepted press restarts at the
    /// first text page.
    /// </summary>
    private TutorialStepStatus lastStepStatus;
    /// <summary>
    /// Real time of the last accepted press, used for debouncing.
    /// </summary>
    private float lastTouchTime;

    public Segment segment;
    protected TutorialProgressGUI progressGui;
    protected TutorialReaperGUI reaperGui;
    protected PlayerAvatar player;
    protected AvatarFlags playerFlags;

    public void EnableTutorialStep(TutorialStepStatus lastStepStatus)
    {
        Debug.Log("教学显示： " + this.lastStepStatus + "     " + lastStepStatus);
        this.lastStepStatus = lastStepStatus;
        // The GUI singletons and the avatar are fetched here, so the hooks can use them only after
        // this call.
        progressGui = MonoBehaviorSingletonGUI3D<TutorialProgressGUI>.Instance;
        reaperGui = MonoBehaviorSingletonGUI3D<TutorialReaperGUI>.Instance;
        stepEnabled = true;
        waitingTexts = texts.Length > 0;
        textOffset = 0;
        completed = false;
        player = CharHelper.GetAvatar ();
        playerFlags = player.flags;

        // With no text pages the step starts at once at full brightness; otherwise the first
        // screen is the failure or success message when one is set, else the first page.
        if (!waitingTexts) {
            MonoBehaviorSingleton<LightingManager>.Instance.SetBrightness(1f, 0.1f, false);
            OnTutorialStepEnable ();
        } else {
            progressGui.Hide ();
            if (lastStepStatus == TutorialStepStatus.Fail && stepFailText != string.Empty) {
                reaperGui.Show (GetText (stepFailText, "MISSING TEXT"), GetImage (stepFailImage));
            } else if (lastStepStatus == TutorialStepStatus.Success && lastStepOkText != string.Empty) {
                reaperGui.Show (GetText (lastStepOkText, "MISSING TEXT"), GetImage (lastStepOkImage));
            } else {
                lastStepStatus = TutorialStepStatus.None;
                reaperGui.Show (GetText (texts[textOffset].text, "MISSING TEXT"), GetImage (texts[textOffset].image));
            }

            MonoBehaviorSingleton<LightingManager>.Instance.SetBrightness(SCREEN_BRIGHTNESS, 0.1f, false);
            MonoBehaviorSingletonGUI3D<TutorialButtonsGUI>.Instance.Hide();
            MonoBehaviorSingleton<PauseManager>.Instance.SetPause(true);
        }
    }

    /// <summary>
    /// Returns TutorialStepImage.None when either the hardware check or the controller check holds.
    /// </summary>
    public TutorialStepImage GetImage(TutorialStepImage image)
    {
        if (QualityManager.IsNvidiaShield() || MonoBehaviorSingleton<MogaInput>.Instance.IsConnected())
        {
            return TutorialStepImage.None;
        }

        return image;
    }
    
	/// <summary>
	/// Prefers a hardware- or controller-specific key, probed with a null default to test whether
	/// it exists, and otherwise falls back to the plain id with defaultText.
	/// </summary>
	public string GetText(string id, string defaultText) {
        if (QualityManager.IsNvidiaShield() && GUI3DLocalization.Instance.GetText("Tutorial", id + "-Shield", null) != null)
        {
            return GUI3DLocalization.Instance.GetText("Tutorial", id + "-Shield", defaultText);
        }

        if (MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() && GUI3DLocalization.Instance.GetText("Tutorial", id + "-Moga", null) != null )
        {
            return GUI3DLocalization.Instance.GetText("Tutorial", id + "-Moga", defaultText);
        }

        return GUI3DLocalization.Instance.GetText("Tutorial", id, defaultText);
    }
    
    public void DisableTutorialStep()
    {
        // The disable hook runs only if the step got past its texts, which is when the enable hook
        // ran.
        if (stepEnabled && !waitingTexts) {
            OnTutorialStepDisable ();
        }
        stepEnabled = false;
    }

    public bool EvaluateEnd ()
    {
        return OnEvaluateEnd ();
    }

    public void Update()
    {
        if (stepEnabled) {
            if (waitingTexts) {
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0) || 
                    Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0) ||
                    Input.GetButtonDown("Fire1") || GUI3DPadController.CheckPadFire()) {
                    // realtimeSinceStartup ignores time scale, so the 0.35 s gap between presses
                    // is measured in real time.
                    if (Time.realtimeSinceStartup - lastTouchTime > MIN_TIME_BETWEEN_TEXTS) {
                        lastTouchTime = Time.realtimeSinceStartup;
                        // Example with two pages after a failure message: the message is shown, a
                        // press shows page 0, another shows page 1, and the next finishes the
                        // texts.
                        if (lastStepStatus != TutorialStepStatus.None) {
                            lastStepStatus = TutorialStepStatus.None;
                            textOffset = 0;
                        } else {
                            textOffset++;
                        }
                        if (textOffset < texts.Length) {
                            reaperGui.Show (GetText (texts[textOffset].text, "MISSING TEXT"), GetImage (texts[textOffset].image));
                        } else {
                            MonoBehaviorSingleton<LightingManager>.Instance.SetBrightness(1f, 0.1f, false);
                            MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
                            reaperGui.Hide();
                            waitingTexts = false;

                            if (showLeftButton) {
                                MonoBehaviorSingletonGUI3D<TutorialButtonsGUI>.Instance.ShowLeft(GetText(buttonText, "MISSING TEXT"));
                            } 
                            else if (showRightButton) {
                                MonoBehaviorSingletonGUI3D<TutorialButtonsGUI>.Instance.ShowRight(GetText(buttonText, "MISSING TEXT"));
                            }
                            else if (showMiddleButton) {
                                MonoBehaviorSingletonGUI3D<TutorialButtonsGUI>.Instance.ShowMiddle(GetText(buttonText, "MISSING TEXT"));
                            }
                            else {
                                MonoBehaviorSingletonGUI3D<TutorialButtonsGUI>.Instance.Hide();
                            }

                            OnTutorialStepEnable ();
                            if (lastStep) {
                                TutorialTrackGenerator.Instance.FinishTutorial();
                            }
                        }
                    }
                }
            } else {
               OnTutorialStepUpdate ();
                // The completion sound plays only for steps that have progress text.
                if (!completed && EvaluateEnd()) {
                    completed = true;
                    if (!string.IsNullOrEmpty(progressBarText)) {
                        MonoBehaviorSingleton<SoundManager>.Instance.PlayFx<SndIdInGame>(SndIdInGame.SND_MISSION_COMPLETE);
                    }
                    MonoBehaviorSingletonGUI3D<TutorialButtonsGUI>.Instance.Hide();
                }
            }
        }
    }

    protected virtual void OnTutorialStepUpdate()
    {
    }

    protected virtual void OnTutorialStepEnable()
    {
    }

    protected virtual void OnTutorialStepDisable()
    {
    }

    /// <summary>
    /// Without an override, a step completes on its first update.
    /// </summary>
    protected virtual bool OnEvaluateEnd()
    {
        return true;
    }
}
