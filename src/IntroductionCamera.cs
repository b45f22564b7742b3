/*
 * Public hooks that show the player's or Grimmy's name card through their singletons, or play
 * effects: the abyss-fall sound, or a penguin idle sound where 1 picks the first and any other
 * value the second.
 */
using UnityEngine;

public class IntroductionCamera : MonoBehaviour
{
    public void ShowPlayerName()
    {
        MonoBehaviorSingleton<IntroductionFredName>.Instance.Show();
    }

    public void ShowGrimmyName()
    {
        MonoBehaviorSingleton<IntroductionGrimmyName>.Instance.Show();
    }

    public void PlayAbyss()
    {
        MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_DEAD_FALL_INTO_ABYSS);
    }
    public void PlayPenguin(int i)
    {
        if (i == 1)
        {
            MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_PENGUIN_IDLE1);
        }
        else
        {
            MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_PENGUIN_IDLE2);
        }
    }
}
