/*
 * Announces the start of a weather event outside versus modes. Start loads the Hud texts,
 * registers for the startedWeather event and resolves the three weather icon skins; OnDestroy
 * unregisters. When the event arrives, the icon is picked by weather type, and Show hides the
 * score, mob mission and mob time panels, fills in the localized level and description, and plays
 * the intro. A one-shot transition-end handler shows those panels again once this panel reaches
 * its Hide state, then removes itself.
 */
using UnityEngine;

public class WeatherEventStartGUI : MonoBehaviour {

    public GUI3DObject Icon;

    public GUI3DText weatherDescriptionText;

    public GUI3DText weatherLevel;

    public GUI3DTransition transition;

    private GUI3DSkinType blizzardIcon;
    private GUI3DSkinType lightningIcon;
    private GUI3DSkinType meteorIcon;

    public void Start() {
        GUI3DLocalization.Instance.Load("Hud");
        GameEventDispatcher.AddListener("startedWeather", OnWeatherStarted, false);

        GUI3DSkin s = GUI3DGlobalParameters.Instance.GetSkin("Weather_Icons", "Icon_Blizzard");
        blizzardIcon = (GUI3DSkinType)s.id;

        s = GUI3DGlobalParameters.Instance.GetSkin("Weather_Icons", "Icon_Lightning");
        lightningIcon = (GUI3DSkinType)s.id;

        s = GUI3DGlobalParameters.Instance.GetSkin("Weather_Icons", "Icon_Meteor");
        meteorIcon = (GUI3DSkinType)s.id;
    }

    public void OnDestroy() {
        GameEventDispatcher.RemoveListener("startedWeather", OnWeatherStarted);
    }

    /// <summary>
    /// When we get a weather started event, we need to show a background depending on the type of weather event.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">GameEvent with no additional parameters.</param>
    void OnWeatherStarted(object sender, GameEvent e) {



        if(GameModeManager.IsAnyVersusMode()) {
            return;
        }

        //Hide the icon before the show animation
        Icon.ObjectSize = Vector3.zero;

        Weather weather = MonoBehaviorSingleton<WeatherManager>.Instance.ActiveWeather;

        if(weather.Cosmetic) {
            //We shouldnt be here
            //This event will not even be sent if this weather is cosmetic...
            return;
        }

        if(weather) {

            // Any other weather type keeps the previous icon material.
            switch(weather.weatherType) {
                case WeatherType.Blizzard:
                    Icon.RefreshMaterial(blizzardIcon);
                    break;
                case WeatherType.Lightning:
                    Icon.RefreshMaterial(lightningIcon);
                    break;
                case WeatherType.Meteor:
                    Icon.RefreshMaterial(meteorIcon);
                    break;
            }



            Show(
                GUI3DLocalization.Instance.GetText("Hud", weather.weatherStartDescription, "!BAD_TEXT!"),
                weather.Level);
        }
    }



    void OnTransitionEnd(GUI3DOnTransitionEndEvent evt) {
        // The end of the intro transition is ignored; only an end in the Hide state restores the
        // other panels.
        if(transition.CurrentState == GUI3DTransition.States.Hide) {
            MonoBehaviorSingletonGUI3D<ScoreGUI>.Instance.Show();
            MobMissionInGameGUI.Instance.Show();
            MonoBehaviorSingletonGUI3D<MobTimeGUI>.Instance.Show();
            transition.TransitionEndEvent -= new GUI3DTransition.OnTransitionEndEvent(OnTransitionEnd);
        }
    }

    private void Show(string description, int level) {
        // Hide what we dont need
        MonoBehaviorSingletonGUI3D<ScoreGUI>.Instance.Hide();
        MobMissionInGameGUI.Instance.Hide();
        MonoBehaviorSingletonGUI3D<MobTimeGUI>.Instance.Hide();

        // Levels are shown one-based: a weather at level 0 fills the {0} placeholder with 1, and
        // the description is formatted with the same value.
        weatherLevel.Text = string.Format(GUI3DLocalization.Instance.GetText("Hud", "Level", "!BAD_TEXT!"), level + 1);
        weatherDescriptionText.Text = string.Format(description, level + 1);

        // The handler is added on each Show and is removed only when the transition ends hidden,
        // so the hidden panels come back after this panel goes away.
        transition.TransitionEndEvent += new GUI3DTransition.OnTransitionEndEvent(OnTransitionEnd);

        transition.StartIntroTransition();
    }
}
