/*
 * Shows the mob mission panel in Mob mode, loading the current mission into it on enable, and
 * hides the panel otherwise. A static instance is set in both Awake and GUI3DInit and cleared in
 * GUI3DDestroy, so other GUI code can call Show and Hide. Update skips the base update while the
 * transition is in its Hide state.
 */
using UnityEngine;

/// <summary>
/// Manage the GUI 
/// </summary>
public class MobMissionInGameGUI : MissionGUI, IGUI3DInit {

    static MobMissionInGameGUI instance;

    public GUI3DTransition transition;

    public void GUI3DInit() {
        instance = this;
    }

    public void GUI3DDestroy() {
        instance = null;
    }

    public static MobMissionInGameGUI Instance {
        get {
            return instance;
        }
    }

    public override void Awake() {
        base.Awake();
        instance = this;
    }

    public void OnEnable() {
        if(GameModeManager.GetMode() == GameMode.Mob) {
            UpdateMission(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMission);
			Show();
		}else{
			Hide();
		}
    }

    public override void Update() {

		if( transition.CurrentState != GUI3DTransition.States.Hide ){
				base.Update();
		}
    }

	public void Show(){
		if(GameModeManager.GetMode() == GameMode.Mob){
			transition.StartIntroTransition();
		}
    }

	public void Hide(){
		transition.StartOutroTransition();
    }
}
