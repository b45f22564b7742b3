/*
 * Runs the blizzard weather. On start it picks per-level fog distances, a random wind angle, snow
 * particles, wind and a looping sound. Each update fades a snow texture and fog in over
 * weatherColorTransitionTime, then back out during the last weatherColorTransitionTime of the run.
 * On stop it credits survival counters and turns off the particles, wind, fog, sound and texture.
 * timeCounter carries the fade-in progress between updates and is cleared on stop, so the next
 * blizzard fades in again.
 */
using UnityEngine;
using System;

public class WeatherBlizzard : Weather {
    /// <summary>
    /// Limit in degrees for the random wind yaw. OnStartWeather picks a yaw in [-60, 60] and
    /// divides by this value to get a relative wind direction in [-1, 1].
    /// </summary>
    public const float MAX_WIND_DIRECTION = 60f;

    public Color weatherColor = Color.red;
    public float weatherColorTransitionTime = 1f;
    public Material[] snowMaterials;
    public BlizzardParametersPerLevel[] parametersPerLevel;

    private BlizzardParametersPerLevel parameters;
    private float timeCounter;
    private float windDirection;
    private SoundChannel soundChannelBlizzardLoop;

    public void Awake() {
    }

    public override bool CanBeStarted() {
        // Because && binds tighter than ||, this returns false for Icy Caves only in Normal or Mob
        // mode. It returns false in any mode inside a portal or during the tutorial.
        if( ( GameModeManager.GetMode() == GameMode.Normal ||
              GameModeManager.GetMode() == GameMode.Mob ) &&
            DefaultTrackGenerator.Instance.ActiveLocation == LocationType.IcyCaves ||
            MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal ||
            MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive ) {
            return false;
        }
        return true;
    }
    public override void Reset () {
        // Puts the snow texture contribution of every snow material back to zero. Materials
        // without the _TexContribution property are skipped.
        if( QualityManager.HasHighQualityShading() ) {
            for( int i = 0; i < snowMaterials.Length; i++ ) {
                if( snowMaterials[i].HasProperty( "_TexContribution" ) ) {
                    snowMaterials[i].SetFloat( "_TexContribution", 0f );
                }
            }
        }
    }
    protected override void OnStartWeather () {
        startResurectNo = CharHelper.GetAvatar().flags.UseResurrectAll;
        // Levels past the end of the table reuse its last entry. For example, with three entries,
        // level 4 uses index 2.
        if( level < parametersPerLevel.Length ) {
            parameters = parametersPerLevel[level];
        } else {
            parameters = parametersPerLevel[parametersPerLevel.Length - 1];
        }

        // Example: a random value of 0.5 gives a yaw of 30°. The particles then shift 15 units
        // sideways and turn 30°, and the wind gets a relative direction of -0.5, the opposite sign
        // of the particle yaw.
        windDirection = UnityEngine.Random.Range( -1f, 1f ) * MAX_WIND_DIRECTION;

        if( !QualityManager.HasHighQualityShading() ) {
            MonoBehaviorSingleton<LightingManager>.Instance.TintSceneTowards( weatherColor, Color.white * 2f, weatherColor, weatherColorTransitionTime );
        }

        if( QualityManager.IsAtLeastQuality( Quality.STANDARD ) ) {
            BlizzardParticles blizzard = MonoBehaviorSingleton<CameraWeatherEffects>.Instance.blizzard;
            blizzard.gameObject.SetActive( true );
            blizzard.particles.enableEmission = true;
            // The rotation is cleared before the local position is read, and the rotation is set
            // only after the sideways offset, so the offset does not depend on the previous run's
            // yaw.
            blizzard.transform.localRotation = Quaternion.identity;
            Vector3 position = blizzard.transform.localPosition;
            blizzard.transform.localPosition = new Vector3( windDirection / 2f, position.y, position.z );
            blizzard.transform.localRotation = Quaternion.Euler( 0f, windDirection, 0f );
        }

        MonoBehaviorSingleton<WindManager>.Instance.SetRelativeWindDirection( -windDirection / MAX_WIND_DIRECTION );
        MonoBehaviorSingleton<WindManager>.Instance.windMagnitude = 30f;

        soundChannelBlizzardLoop = MonoBehaviorSingleton<SoundManager>.Instance.PlayFx( SndIdInGame.SND_WEATHER_BLIZZARD_LOOP );
    }
    protected override void OnStopWeather () {
        stopResurectNo = CharHelper.GetAvatar().flags.UseResurrectAll;
        // Survival credit needs an unchanged resurrection count and a living avatar. Only levels
        // 1, 2 and 4 have per-level counters; other levels raise only the mission counter.
        if( stopResurectNo == startResurectNo && CharHelper.GetAvatar().Alive ) {
            MissionAchieveManager.CJPassBlizzard++;
            PlayerAvatar playerAvatar = CharHelper.GetAvatar();
            if( level == 1 ) {
                playerAvatar.flags.SurviveBlizzard1All++;
            } else if( level == 2 ) {
                playerAvatar.flags.SurviveBlizzard2All++;
            } else if( level == 4 ) {
                playerAvatar.flags.SurviveBlizzard4All++;
            } else {
            }
        }

        MonoBehaviorSingleton<CameraWeatherEffects>.Instance.blizzard.gameObject.SetActive( false );
        MonoBehaviorSingleton<WindManager>.Instance.windMagnitude = 0f;
        MonoBehaviorSingleton<FogShaderManager>.Instance.ResetFogSettings();
        // Clearing the fade-in progress lets the next OnUpdateWeather ramp from full fog again.
        timeCounter = 0;

        if( soundChannelBlizzardLoop != null ) {
            soundChannelBlizzardLoop.FadeOut( 1f );
            soundChannelBlizzardLoop = null;
        }
        if( QualityManager.HasHighQualityShading() ) {
            for( int i = 0; i < snowMaterials.Length; i++ ) {
                if( snowMaterials[i].HasProperty( "_TexContribution" ) ) {
                    snowMaterials[i].SetFloat( "_TexContribution", 0f );
                }
            }
        }
    }
    protected override void OnUpdateWeather () {
        float snowIncline = 0f;
        // duration is the time left (the other weathers use totalDuration - duration as elapsed
        // time). While more than the transition time remains, snowIncline falls from 1 to 0 as
        // timeCounter grows. Example: T = 1 and 0.25 s elapsed gives 0.75. In the last T seconds
        // it rises back from 0 to 1, and particle emission stops.
        if( duration > weatherColorTransitionTime ) {
            timeCounter += Time.deltaTime;
            if( timeCounter > weatherColorTransitionTime ) {
                timeCounter = weatherColorTransitionTime;
            }
            snowIncline = 1f - Mathf.Clamp01( timeCounter / weatherColorTransitionTime );
        } else {
            snowIncline = 1f - Mathf.Clamp01( duration / weatherColorTransitionTime );
            MonoBehaviorSingleton<CameraWeatherEffects>.Instance.blizzard.particles.enableEmission = false;
        }

        if( QualityManager.HasHighQualityShading() ) {
            // snowIncline 0 means full blizzard. The texture contribution is 1 -
            // SmoothStep(snowIncline), so it eases to 1 at full strength and back to 0 at the
            // ends.
            float texContribution = Mathf.SmoothStep( 0f, 1f, snowIncline );
            for( int i = 0; i < snowMaterials.Length; i++ ) {
                if( snowMaterials[i].HasProperty("_TexContribution") ) {
                    snowMaterials[i].SetFloat( "_TexContribution", 1f - texContribution );
                }
            }
        }

        // At snowIncline 0 the fog sits at the level's near and far distances; at 1 it equals the
        // fog manager's current values.
        float fogFar = Mathf.Lerp( parameters.farDistance, MonoBehaviorSingleton<FogShaderManager>.Instance.fogFar, snowIncline );
        float fogNear = Mathf.Lerp( parameters.nearDistance, MonoBehaviorSingleton<FogShaderManager>.Instance.fogNear, snowIncline );
        // The fog is pushed only while fading in or out. Once timeCounter is clamped and more than
        // T remains, the last value stays.
        if( ( duration < weatherColorTransitionTime || timeCounter < weatherColorTransitionTime ) ) {
            MonoBehaviorSingleton<FogShaderManager>.Instance.SetFogFar( fogFar, fogNear );
        }
    }
}
