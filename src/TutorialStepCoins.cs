/*
 * Tutorial step that completes once coinsToCollect coins are gathered, counted from the coin total
 * captured when its hooks start.
 */
using UnityEngine;

public class TutorialStepCoins : TutorialStep
{
    public int coinsToCollect = 15;

    private int startingCoins;

    protected override void OnTutorialStepEnable()
    {
        // This baseline keeps coins collected earlier in play from counting.
        startingCoins = playerFlags.collectedCoins;
        progressGui.ShowProgressInteger(GetText(progressBarText, "MISSING TEXT"), 0, coinsToCollect);
        progressGui.UpdateIcon(progressBarIcon);
        progressGui.ShowTitle(GetText(progressTitle, "MISSING TEXT"));
    }

    protected override bool OnEvaluateEnd()
    {
        return playerFlags.collectedCoins - startingCoins >= coinsToCollect;
    }

    protected override void OnTutorialStepUpdate()
    {
        progressGui.UpdateProgress(playerFlags.collectedCoins - startingCoins, coinsToCollect);
    }
}
