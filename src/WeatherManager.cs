/*
 * Singleton that decides when weather starts and stops. While play is running, each Update either
 * advances the active weather or, if none is active and the game mode allows it, picks one. Mob
 * and versus games take a fixed weather type and level from their level data; Normal and
 * unscheduled Mob games pick a random weather and level once nextWeatherTime drops below zero.
 * Finished or disallowed weathers are stopped and a new gap is drawn between
 * minTimeBetweenWeathers and maxTimeBetweenWeathers. It also owns a list of spawned weather
 * objects, which Reset destroys along with the active weather.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class WeatherManager : MonoBehaviorSingleton<WeatherManager> {
    public const int MAX_WEATHER_LEVEL = 4;
    public const float WEATHER_START_TIME_DELAY = 1f;

    public Weather[] weathers;
    public float minTimeBetweenWeathers;
    public float maxTimeBetweenWeathers;

    public Weather activeWeather;
    public float nextWeatherTime;
    
    private List<GameObject> weatherObjects = new List<GameObject>();

    protected override void Initialize () {
        Reset();
	}

    /// <summary>
    /// Returns the first entry of weathers that is of type T, or null if none is.
    /// </summary>
    public T GetWeatherByType<T>() where T : Weather
    {
        foreach( Weather weather in weathers )
        {
            if( weather is T )
            {
                return (T)weather;
            }
        }
        return (T)((object)null);
    }
    
    public Weather ActiveWeather {
        get { return activeWeather; }
    }
    public WeatherType ActiveWeatherType {
        get { return activeWeather != null ? activeWeather.weatherType : WeatherType.None; }
    }
    public int ActiveWeatherLevel {
        get { return activeWeather != null ? activeWeather.Level : 0; }
    }

    #region Monovehaviors
    public void Update () {
        if (PauseManager.Pause) {
            return;
        }
        if (MonoBehaviorSingleton<IntroductionManager>.Instance.IsIntroductionActive()) {
            return;
        }
        if( !MonoBehaviorSingleton<TrackManager>.IsInitialized() ) {
            return;
        }
        // Weather waits until at least one second of play time has passed.
        if( GameLogic.PlayTime < WEATHER_START_TIME_DELAY ) {
            return;
        }

        // The gap countdown pauses inside portals and during the tutorial.
        if( !MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal && !MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive ) {
            nextWeatherTime -= Time.deltaTime;
        }

        if( activeWeather != null ) {
            UpdateActiveWeather();
        } else if( GameModeManager.AllowWeathers() ) {
            SelectWeather();
        }
    }
    #endregion

    #region Weather control
    private void SelectWeather()
    {
        switch( GameModeManager.GetMode() )
        {
            case GameMode.Mob:
                // A mob with a required weather starts it as soon as no weather is active, so it
                // restarts right after the previous one ends, regardless of nextWeatherTime.
                if( MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.WeatherId != FredMobWeatherType.NONE ) {
                    switch( MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.WeatherId ) {
                    case FredMobWeatherType.METEOR:
                        StartWeather( GetWeather( WeatherType.Meteor ), MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.WeatherLevel );
                        break;
                    case FredMobWeatherType.LIGHTNING:
                        StartWeather( GetWeather( WeatherType.Lightning ), MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.WeatherLevel );
                        break;
                    case FredMobWeatherType.BLIZZARD:
                        StartWeather( GetWeather( WeatherType.Blizzard ), MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.Requirements.WeatherLevel );
                        break;
                    case FredMobWeatherType.NONE:
                        break;
                    }
                } else if( nextWeatherTime < 0 ) {
                    SelectRandomWeather();
                }
                break;
            case GameMode.VersusSinglePlayer:
            case GameMode.VersusMultiplayerSendMatch:
            case GameMode.VersusMultiplayerReplyMatch:
                WeatherType weatherType = MonoBehaviorSingleton<VersusManager>.Instance.CurrentLevelDataInfo.WeatherType;
                int weatherLevel = MonoBehaviorSingleton<VersusManager>.Instance.CurrentLevelDataInfo.WeatherLevel;
                // Versus weather starts unless the avatar has reached the end hit. With an
                // introduction it waits until the introduction has finished; without one it starts
                // at once. Other modes not listed here start nothing.
                if( weatherType != WeatherType.None &&
                    !CharHelper.GetAvatar().flags.versusEndHit ) {
                    if(MonoBehaviorSingleton<IntroductionManager>.Instance.hasbefore && MonoBehaviorSingleton<IntroductionManager>.Instance.hasFnishedbefore) {
                        StartWeather(GetWeather(weatherType), weatherLevel);
                    } else if(!MonoBehaviorSingleton<IntroductionManager>.Instance.hasbefore) {
                        StartWeather(GetWeather(weatherType), weatherLevel);
                    }
                }
                break;
            case GameMode.Normal:
                if( nextWeatherTime < 0 ) {
                    SelectRandomWeather();
                }
                break;
        }
    }
    private void UpdateActiveWeather()
    {
        // CanBeStarted is checked every frame, so entering a portal or the tutorial ends the
        // weather at once.
        if( activeWeather.CanBeStarted() ) {
            activeWeather.UpdateWeather();
            // A weather that ran its course counts as survived only if the avatar is alive.
            if( !activeWeather.Running ) {
                activeWeather.StopWeather();
                if( CharHelper.GetAvatarAlive() ) {
                    MissionEventFactory.DispatchWeatherEvent( "survivedWeather" );
                }
                activeWeather = null;
                nextWeatherTime = UnityEngine.Random.Range( minTimeBetweenWeathers, maxTimeBetweenWeathers );
            }
        } else {
            // A weather cut short sends no survived event. The scene tint fades back to default
            // over one second, except inside a portal or tutorial.
            activeWeather.StopWeather();
            if (!MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal
                && !MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive)
            {
                MonoBehaviorSingleton<LightingManager>.Instance.TintSceneTowardsDefaultColors(1f);
            }
            activeWeather = null;
            nextWeatherTime = UnityEngine.Random.Range(minTimeBetweenWeathers, maxTimeBetweenWeathers);
        }
    }
    private void SelectRandomWeather()
    {
        if( weathers.Length == 0 ) {
            return;
        }
        DifficultyByDistance difficulty = MonoBehaviorSingleton<DifficultyParameters>.Instance.GetDifficultyByDistance();
        // The integer Range excludes its upper bound, hence the + 1. Example: min 1 and max 2
        // gives Range(1, 3), so level 1 or 2.
        int weatherLevel = UnityEngine.Random.Range( difficulty.minWeatherLevel, difficulty.maxWeatherLevel + 1);
        int weatherIndex = UnityEngine.Random.Range( 0, weathers.Length );
        // If the drawn weather cannot start, nothing happens. nextWeatherTime stays negative, so a
        // new draw happens next frame.
        if( weathers[weatherIndex].CanBeStarted() ) {
            StartWeather( weathers[weatherIndex], weatherLevel );
        }
    }
    private void StartWeather( Weather weather, int level )
    {
        if( !weather.CanBeStarted() ) {
            return;
        }
        // A weather being replaced is stopped first, and counts as survived if the avatar is
        // alive.
        if( activeWeather != null ) {
            activeWeather.StopWeather();
            if( CharHelper.GetAvatarAlive() ) {
                MissionEventFactory.DispatchWeatherEvent ("survivedWeather");
            }
            activeWeather = null;
        }

        activeWeather = weather;
        activeWeather.StartWeather( this, level );

        MissionEventFactory.DispatchWeatherEvent ("startedWeather");

    }
    #endregion

    #region Weather objects pooling
    /// <summary>
    /// Registers an object to be destroyed by Reset.
    /// </summary>
    public void AddWeatherGameObject( GameObject weatherGameObject ) {
        weatherObjects.Add( weatherGameObject );
    }
    public void DestroyWeatherGameObject( GameObject weatherGameObject )
    {
        weatherObjects.Remove( weatherGameObject );
        Destroy( weatherGameObject );
    }
    #endregion

    public void Reset()
    {
        if( activeWeather != null ) {
            activeWeather.StopWeather();
            activeWeather = null;
            if( !MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal && !MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive ) {
                MonoBehaviorSingleton<LightingManager>.Instance.Reset();
            }
        }
        for( int i = 0; i < weathers.Length; i++ ) {
            weathers[i].Reset();
        }
        // Walks backwards because DestroyWeatherGameObject removes each item from the list being
        // walked.
        for( int i = weatherObjects.Count - 1; i >= 0; i-- ) {
            DestroyWeatherGameObject( weatherObjects[i] );
        }
        nextWeatherTime = UnityEngine.Random.Range( minTimeBetweenWeathers, maxTimeBetweenWeathers );
    }
    
    /// <summary>
    /// Returns the first weather of the given type, or null if there is none.
    /// </summary>
    public Weather GetWeather(WeatherType weatherType)
    {
        for( int i = 0; i < weathers.Length; i++ ) {
            if( weathers[i].weatherType == weatherType ) {
                return weathers[i];
            }
        }
        return null;
    }
}
