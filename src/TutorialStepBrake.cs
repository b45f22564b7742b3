/*
 * Tutorial step that completes once the avatar has spent timeToBrake seconds in the BRAKING state,
 * summed over frames and not required to be continuous, while the progress bar shows the running
 * total.
 */
using UnityEngine;

public class TutorialStepBrake : TutorialStep
{
    public float timeToBrake = 2f;
    
    private float brakeTime;

    protected override void OnTutorialStepEnable()
    {
        // The bar label is looked up directly, so it has no hardware-specific variant.
        progressGui.ShowProgressFloat(GUI3DLocalization.Instance.GetText ("Tutorial", progressBarText, "MISSING TEXT"), 0f, timeToBrake);
        progressGui.UpdateIcon(progressBarIcon);
        progressGui.ShowTitle(GetText(progressTitle, "MISSING TEXT"));
        brakeTime = 0f;
    }

    protected override bool OnEvaluateEnd()
    {
        return brakeTime >= timeToBrake;
    }

    protected override void OnTutorialStepUpdate()
    {
        ActionCode playerState = player.avatarStateMachine.GetCurrentState ();

        if (playerState == ActionCode.BRAKING) {
            brakeTime += Time.deltaTime;
        }

        progressGui.UpdateProgress (brakeTime, timeToBrake);
    }
}
