/*
 * Displays an mm:ss countdown for timed mob missions. Show turns it on only when the current mob
 * has a positive MaxTime or is a timed-bomb mission. While it is shown, Update keeps it hidden
 * during the first 4 seconds of play and whenever the avatar is dead, and otherwise refreshes the
 * text.
 */
using UnityEngine;

public class MobTimeGUI : MonoBehaviorSingletonGUI3D<MobTimeGUI> {

    public GUI3DTransition transition;
    public GUI3DText text;

    bool showing = false;

    /// <summary>
    /// Last whole-second value written to the text; it starts at -1, so the first UpdateTime always
    /// writes the text.
    /// </summary>
    int lastShowTime = -1;

    public void OnEnable() {
        if(GameModeManager.GetMode() == GameMode.Mob) {
            Show();
        }else{
            Hide();
        }
    }

    public void Update() {
        if(showing) {
            //Eliminate the show of timer before Mob mission starts
			if(GameLogic.PlayTime < 4f)
				transition.StartOutroTransition();
			else if( !CharHelper.GetAvatarAlive() ){
				transition.StartOutroTransition();
			}else{
                transition.StartIntroTransition();
                UpdateTime();
            }
        }
    }

    void UpdateTime() {
        int remainingTime = 0;
        // MaxTime takes priority: the remaining time is MaxTime minus play time, rounded up, so 90
        // - 30.2 = 59.8 gives 60. Otherwise a timed bomb uses the manager's bomb time, and any
        // other mob leaves 0.
        if(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.MaxTime > 0) {
            remainingTime = Mathf.CeilToInt(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.MaxTime - GameLogic.PlayTime);
        } else if(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.BombType == FredMobBombType.TIMED_BOMB_MISSION) {
                remainingTime = Mathf.CeilToInt(MonoBehaviorSingleton<MobMissionManager>.Instance.BombRemainingTime);
            }

        if(remainingTime < 0) {
            remainingTime = 0;
        }
        // The text is rebuilt only when the second changes; for example, 125 seconds shows as
        // 02:05.
        if(remainingTime != lastShowTime) {
            lastShowTime = remainingTime;
            	text.Text = string.Format("{0:00}:{1:00}", remainingTime / 60, remainingTime % 60);
            
        }
    }

    public void Show() {
        if(GameModeManager.GetMode() == GameMode.Mob) {
            if(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.MaxTime > 0 ||
               MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.BombType == FredMobBombType.TIMED_BOMB_MISSION) {
                showing = true;
                transition.StartIntroTransition();
            }
        }
    }
    public void Hide() {
        showing = false;
        transition.StartOutroTransition();
    }
}
