/*
 * Tutorial step that counts jumps and completes at jumpsToExecute. A jump counts when the avatar
 * enters JUMPING or DOUBLE_JUMPING from any other state.
 */
using UnityEngine;

public class TutorialStepJumps : TutorialStep
{
    public int jumpsToExecute = 3;

    private int jumps;
    private ActionCode lastPlayerState;

    protected override void OnTutorialStepEnable()
    {
        jumps = 0;
        lastPlayerState = ActionCode.NONE;
        progressGui.ShowProgressInteger(GetText(progressBarText, "MISSING TEXT"), 0, jumpsToExecute);
        progressGui.UpdateIcon(progressBarIcon);
        progressGui.ShowTitle(GetText(progressTitle, "MISSING TEXT"));
    }

    protected override bool OnEvaluateEnd()
    {
        return jumps >= jumpsToExecute;
    }

    protected override void OnTutorialStepUpdate()
    {
        ActionCode playerState = player.avatarStateMachine.GetCurrentState ();

        // Going from a jump straight into a double jump counts once, because the previous state is
        // already a jumping state; for example, ground, jump, double jump, land adds 1.
        if (playerState == ActionCode.JUMPING || playerState == ActionCode.DOUBLE_JUMPING) {
            if (lastPlayerState != ActionCode.JUMPING && lastPlayerState != ActionCode.DOUBLE_JUMPING) {
                jumps++;
            }
        }
        lastPlayerState = playerState;

        progressGui.UpdateProgress(jumps, jumpsToExecute);
    }
}
