/*
 * Keeps the coin HUD in step with the avatar's coin counters. It looks up the avatar flags lazily
 * and hides the whole panel while the game mode shows no score. It rewrites the texts only when a
 * counter changes. The banked total and the current combo are shown apart, and the combo's own
 * panel is faded in or out as the combo becomes nonzero or returns to zero.
 */
using UnityEngine;

public class CoinsCountGUI : MonoBehaviour
{
    public GUI3DTransition CollectedCoinsTransition;
    public GUI3DText CollectedCoinsText;
    public GUI3DText TotalCoinsText;
    public GUI3DTransition CoinsGuiTransition;

    int lastCoins;
    int lastCoinsCombo;

    private AvatarFlags avatarFlags;

    public void Awake()
    {
    
        TotalCoinsText.Number = 0;
 
        if (GameModeManager.ShowScore())
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Update()
    {
        // Flags are fetched until an avatar exists; until then the HUD is not touched.
        if (!avatarFlags)
        {
            avatarFlags = CharHelper.GetAvatarFlags();
        }

        if (!avatarFlags)
        {
            return;
        }

        // If game mode doesn't show score, hide and don't update
        if (!GameModeManager.ShowScore())
        {
            Hide();
            return;
        }

        int newCoins = avatarFlags.collectedCoins;
        int newCoinsCombo = avatarFlags.collectedCoinsCombo;

        // If any coin value is changed, update text 
        if (newCoins != lastCoins || newCoinsCombo != lastCoinsCombo)
        {

            // The total excludes coins still in the combo: 120 collected with a combo of 15 shows
            // 105 here and "+15" below.
            TotalCoinsText.Number = newCoins - newCoinsCombo;

            if (newCoinsCombo == 0)
            {
                // The state checks stop a transition that is already heading the right way from
                // being restarted on every change.
                if (CollectedCoinsTransition != null && CollectedCoinsTransition.CurrentState != GUI3DTransition.States.Hide)
                {
                    CollectedCoinsTransition.StartOutroTransition();
                }
            }
            else
            {
                if (CollectedCoinsTransition != null &&
                   CollectedCoinsTransition.CurrentState != GUI3DTransition.States.Show &&
                   CollectedCoinsTransition.CurrentState != GUI3DTransition.States.IntroTransition)
                {
                    CollectedCoinsTransition.StartIntroTransition();
                }
                if (CollectedCoinsText != null)
                {
                    CollectedCoinsText.Text = "+" + newCoinsCombo.ToString();
                }
            }

            // Both counters start at 0, so nothing is written while the avatar has no coins and no
            // combo.
            lastCoins = newCoins;
            lastCoinsCombo = newCoinsCombo;

        }

    }

    public void Show()
    {
        // Intro runs only when the mode shows skullies, though Awake calls Show based on
        // ShowScore.
        if (GameModeManager.ShowSkullies())
        {
            CoinsGuiTransition.StartIntroTransition();
        }
    }

    public void Hide()
    {
        CoinsGuiTransition.StartOutroTransition();
    }
}
