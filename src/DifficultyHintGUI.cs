/*
 * Displays the current difficulty as a localized, colored hint and grants the avatar's skill
 * power-up. Start publishes the static Instance, subscribes to game resets and, outside versus
 * modes, to the hint transition's end. When the transition ends, GiveAvatarSkill runs once.
 * DelayStart grants the same skill after a delay. A reset shows the hint again only when the
 * difficulty changed.
 */
using UnityEngine;

public class DifficultyHintGUI : MonoBehaviour
{
    public static DifficultyHintGUI Instance;
    public Color easyColor;
    public Color normalColor;
    public Color hardColor;
    public Color nightmareColor;

    public GUI3DText difficultyValue;
    public GUI3DTransition transition;

    private DifficultyType difficulty;

    private GameObject _player;


    public void Start()
    {
       
        Instance = this;


        _player = GameObject.Find("Player");


        // Subscribed for the object's lifetime and removed in OnDestroy if GameLogic still exists.
        MonoBehaviorSingleton<GameLogic>.Instance.OnResetEvent += OnGameReset;
 

        if (!GameModeManager.IsAnyVersusMode())//设备赠送
        {
            // The skill is granted when the hint transition finishes; if ShowHint returns early
            // the transition never starts and this handler does not fire.
            transition.TransitionEndEvent += GiveAvatarSkill;
        }



        ShowHint();

    }

    void OnEnable()
    {

    }


    public void DelayStart(float time)//开始赠送技能时间
    {
        Debug.Log("技能准备开始");
        // Invoke looks the method up by name, so renaming StartSkill makes this call find nothing.
        Invoke("StartSkill", time);
    }




    private void StartSkill()
    {
        Debug.Log("技能开始");
        // A blank event is passed because the handler does not read it.
        GiveAvatarSkill(new GUI3DOnTransitionEndEvent());
    }



    public void OnDestroy()
    {
        if (MonoBehaviorSingleton<GameLogic>.IsAvailable())
        {
            MonoBehaviorSingleton<GameLogic>.Instance.OnResetEvent -= OnGameReset;
        }

        transition.TransitionEndEvent -= GiveAvatarSkill;

    }
    protected void ShowHint()
    {     
      		// An avatar with early starts skips the hint, and with it the transition-end skill
      		// grant.
      		if (CharHelper.GetAvatar().inventory.GetEarlyStarts() > 0)
        {
            return;
        }
        if (MonoBehaviorSingletonGUI3D<ResumeCountDownGUI>.Instance &&
           MonoBehaviorSingletonGUI3D<ResumeCountDownGUI>.Instance.IsCounting())
        {
            // Don't show difficulty hint if resuming
            return;
        }

        if (!GameModeManager.ShowDifficultyHint())
        {
            // Don't show hint according to game mode
            return;
        }

        DifficultyType diff = MonoBehaviorSingleton<DifficultyParameters>.Instance.CurrentDifficulty;

        if (difficultyValue)
        {
            Color color = Color.white;
            // Unlisted difficulty values leave the text as it was and the color white.
            switch (diff)
            {
                case DifficultyType.Easy:
                    difficultyValue.Text = GUI3DLocalization.Instance.GetText("Hud", "Easy", "!BAD_TEXT!");
                    color = easyColor;
                    break;
                case DifficultyType.Hard:
                    difficultyValue.Text = GUI3DLocalization.Instance.GetText("Hud", "Hard", "!BAD_TEXT!");
                    color = hardColor;
                    break;
                case DifficultyType.Nightmare:
                    difficultyValue.Text = GUI3DLocalization.Instance.GetText("Hud", "Nightmare", "!BAD_TEXT!");
                    color = nightmareColor;
                    break;
                case DifficultyType.Normal:
                    difficultyValue.Text = GUI3DLocalization.Instance.GetText("Hud", "Normal", "!BAD_TEXT!");
                    color = normalColor;
                    break;
                default:
                    break;
            }
            difficultyValue.Color = color;
            difficultyValue.RefreshText();
        }

        // Starting the transition is what later raises TransitionEndEvent for the skill grant.
        transition.StartTransition();
    }


    public void OnGameReset()
    {
        // Only a difficulty change between runs shows the hint again.
        if (MonoBehaviorSingleton<DifficultyParameters>.Instance.CurrentDifficulty != MonoBehaviorSingleton<DifficultyParameters>.Instance.PreviousDifficulty)
        {
            // Game was reseted and difficulty had changed
            ShowHint();
        }
    }

    void GiveAvatarSkill(GUI3DOnTransitionEndEvent evt)
    {
        Debug.Log("英雄技能+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++" + CharHelper.GetAvatarPosition());

        // The skill item from GetSkillItem(true) is unequipped before GetSkillItem(false) is
        // equipped, then the matching power-up is spawned at the avatar with no rotation.
        Shop.Instance.UnEquipSkill(CharHelper.GetAvatar().inventory.GetSkillItem(true), false);
        Shop.Instance.EquipSkill(CharHelper.GetAvatar().inventory.GetSkillItem(false));


        PowerUpManager.Instance.AddPowerUpForAvatar(CharHelper.GetAvatar().inventory.GetSkillId(),
                                                    CharHelper.GetAvatarPosition(),
                                                    Quaternion.identity);



        // Unsubscribing makes the grant happen once per subscription, even if the transition plays
        // again.
        transition.TransitionEndEvent -= GiveAvatarSkill;
    }
}
