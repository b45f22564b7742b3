/*
 * Runs the meteor-shower weather. On start it tints the scene, enables ash particles and shows a
 * rotating vortex in the sky. Each update keeps the vortex ahead of the camera, fading its alpha
 * up and down over the run. Outside the fade windows, for non-cosmetic runs with a living avatar,
 * it drops pooled meteors onto open track ahead. Each meteor is aimed either on the track or
 * beside it depending on the level's accuracy, and its pool type and behaviour come from the
 * level's flags. On stop it credits survival counters and hides the vortex and ash.
 */
using UnityEngine;
using System;

/// <summary>
/// Per-level meteor tuning: how far ahead they land, the gap between meteors, the scale range, the
/// chance of landing on the track, and whether a meteor leaves an item that may explode near the
/// player.
/// </summary>
[Serializable]
public class MeteorShowerParametersPerLevel {
	public bool createMeteorItem;
	public bool meteorItemExplodesWhenPlayerNear;
	public float meteorAheadDistanceMin = 100;
	public float meteorAheadDistanceMax = 300;
	public float minTimeBetweenMeteors = 0.2f;
	public float maxTimeBetweenMeteors = 0.5f;
	public float minMeteorScale = 1;
	public float maxMeteorScale = 3;
	/// <summary>
	/// Chance in [0, 1] that a meteor lands on the track; otherwise it lands beside it.
	/// </summary>
	public float accuracy = 1;
}

public class WeatherMeteorShower : Weather {
	public GameObject meteorStormVortex;
	public GameObject vortexMesh;
	public Color skyColor = Color.red;
	public Color vortexColor = Color.red;
	public Color weatherColor = Color.red;
	public float weatherColorTransitionTime = 1f;
	public Color ultraWeatherColor = Color.red;
	public float meteorTargetDistance = 200f;
	public MeteorShowerParametersPerLevel[] parametersPerLevel;

	private float nextMeteorTime;
	private MeteorShowerParametersPerLevel parameters;
	private Vector3 vortexVel;
	private Material vortexMaterial;

	/// <summary>
	/// Under high-quality shading the sky tint is dimmed to 20% and the ultra colour replaces the
	/// weather colour. This happens once here, before any start uses them.
	/// </summary>
	public void Awake() {
		meteorStormVortex.SetActive( false );
		meteorStormVortex.transform.parent = null;
		if( QualityManager.HasHighQualityShading() ) {
			skyColor *= 0.2f;
			weatherColor = ultraWeatherColor;
		}
		vortexMaterial = vortexMesh.renderer.material;
	}

    public override bool CanBeStarted ()
    {
		if( ( GameModeManager.GetMode() == GameMode.Normal ||
			  GameModeManager.GetMode() == GameMode.Mob ) &&
			DefaultTrackGenerator.Instance.ActiveLocation == LocationType.IcyCaves ||
			MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal ||
			MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive)
		{
            return false;
        }
        return true;
    }
    protected override void OnStartWeather () {
        startResurectNo = CharHelper.GetAvatar().flags.UseResurrectAll;
        // Levels past the end of the table reuse its last entry.
        if (level < parametersPerLevel.Length) {
			parameters = parametersPerLevel[level];
		} else {
			parameters = parametersPerLevel[parametersPerLevel.Length - 1];
		}
		nextMeteorTime = UnityEngine.Random.Range( parameters.minTimeBetweenMeteors, parameters.maxTimeBetweenMeteors );
		MonoBehaviorSingleton<LightingManager>.Instance.TintSceneTowards( weatherColor, skyColor, weatherColor, weatherColorTransitionTime );
        if (QualityManager.HasWeatherParticles()) {
            MonoBehaviorSingleton<CameraWeatherEffects>.Instance.snowfall.ashes.enableEmission = true;
        }

		// Places the vortex as in the lightning storm: 600 units along the camera's horizontal
		// heading and 250 up, yawing -30° per elapsed second, starting transparent.
		if( QualityManager.IsAtLeastQuality( Quality.STANDARD ) ) {
			Vector3 forward = Camera.main.transform.forward; forward.y = 0;
			meteorStormVortex.SetActive( true );
			meteorStormVortex.transform.position = Camera.main.transform.position + forward * 600 + Vector3.up * 250;
			meteorStormVortex.transform.rotation = Quaternion.Euler( 0, -( totalDuration - duration ) * 30, 0 );
			vortexColor.a = 0;
			vortexMaterial.SetColor( "_TintColor", vortexColor );
		}
	}
    protected override void OnStopWeather () {
        stopResurectNo = CharHelper.GetAvatar().flags.UseResurrectAll; // end的时候 如果是吃过复活 不算任务
        // Only levels 1, 2 and 4 have per-level survival counters.
        if (stopResurectNo == startResurectNo && CharHelper.GetAvatar().Alive) {
            MissionAchieveManager.CJPassMeteorShowerNo++;
            PlayerAvatar playerAvatar = CharHelper.GetAvatar(); 
            if (level == 1) {
                playerAvatar.flags.SurviveMeteorShower1All++;
            } else if (level == 2) {
                playerAvatar.flags.SurviveMeteorShower2All++;
            } else if (level == 4) {
                playerAvatar.flags.SurviveMeteorShower4All++;
            } else {
                
            } 
        }
		meteorStormVortex.SetActive( false );
        if (QualityManager.HasWeatherParticles()) {
            MonoBehaviorSingleton<CameraWeatherEffects>.Instance.snowfall.ashes.enableEmission = false;
        }
    }
    protected override void OnUpdateWeather () {
		// 0 at the start and 1 at the end. The alpha peaks at 1 halfway through, for example 0.5
		// at a quarter of the way.
		float vortexFade = Mathf.Clamp01( ( totalDuration - duration ) / totalDuration );
		if( QualityManager.IsAtLeastQuality( Quality.STANDARD ) ) {
			Vector3 forward = Camera.main.transform.forward; forward.y = 0;
			Vector3 position = Camera.main.transform.position + forward * 600 + Vector3.up * 250;
			meteorStormVortex.transform.position = Vector3.SmoothDamp( meteorStormVortex.transform.position, position, ref vortexVel, 2 );
			meteorStormVortex.transform.rotation = Quaternion.Euler( 0, -( totalDuration - duration ) * 30, 0 );
			vortexColor.a = (0.5f - Mathf.Abs( vortexFade - 0.5f )) * 2;
			vortexMaterial.SetColor( "_TintColor", vortexColor );
		}

		if( !cosmetic && totalDuration - duration > weatherColorTransitionTime && duration > weatherColorTransitionTime ) {
			nextMeteorTime -= Time.deltaTime;
			// While the avatar is dead or has hit a wall the timer keeps going negative, so a
			// meteor drops on the first frame it is allowed.
			if (nextMeteorTime < 0 && CharHelper.GetAvatarAlive() && CharHelper.GetAvatarState() != ActionCode.HIT_WALL) {
				nextMeteorTime = UnityEngine.Random.Range (parameters.minTimeBetweenMeteors, parameters.maxTimeBetweenMeteors);
				AddMeteor ();
		    }
        }
	}
	
	private void AddMeteor()
	{
		PlayerAvatar avatar = CharHelper.GetAvatar();
		TrackChunkHitInfo hitInfo = avatar.physics.lastChunkBelowHitInfo;
		if( hitInfo.chunk != null )
		{
			// The landing distance is uniform between the level's minimum and maximum.
			TrackChunkHitInfo hitChunkAhead = MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath.GetChunkAheadInfo(hitInfo.chunk, hitInfo.waypoint.trackDistanceAbsolute, UnityEngine.Random.Range(parameters.meteorAheadDistanceMin,parameters.meteorAheadDistanceMax) );
			
			if(hitChunkAhead.chunk != null 
			&& !hitChunkAhead.chunk.sidewallMeshGenerator.hasCeiling 
			&& hitChunkAhead.chunk.trackMeshGenerator.hasFloor
			&& !MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal
			&& !MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive )
			{
				Vector3 impactPosition;
				// Example: accuracy 0.8 lands 80% of meteors within ±0.7 half widths of the
				// centre. The rest land 1.2–2 half widths out on a random side.
				if (UnityEngine.Random.value < parameters.accuracy) {
					impactPosition = hitChunkAhead.waypoint.GetTrackPosition( UnityEngine.Random.Range(-UnityEngine.Random.value * 0.7f * hitChunkAhead.waypoint.halfWidth, UnityEngine.Random.value * 0.7f * hitChunkAhead.waypoint.halfWidth) );
				} else {
					impactPosition = hitChunkAhead.waypoint.GetTrackPosition( MathUtils.RandomSign() * UnityEngine.Random.Range(hitChunkAhead.waypoint.halfWidth * 1.2f, hitChunkAhead.waypoint.halfWidth * 2f) );
				}
                float randomSign = MathUtils.RandomSign();
                // The spawn point lies meteorTargetDistance along the midpoint of the waypoint's
                // tangent (forward or backward by the random sign) and its normal. If those are
                // unit and perpendicular, that direction has length about 0.71, so 200 gives about
                // 141 units.
                Vector3 spawnPosition = impactPosition + Vector3.Lerp( hitChunkAhead.waypoint.tangent * randomSign, hitChunkAhead.waypoint.normal, 0.5f ) * meteorTargetDistance;
				Quaternion spawnRotation = Quaternion.LookRotation( (impactPosition - spawnPosition).normalized );
				GameObject meteor = MonoBehaviorSingleton<MeteorPool>.Instance.GetMeteor( GetMeteorType() );
				// If the pool has no free meteor, nothing spawns and no sound plays.
				if( !meteor )
				{
					return;
				}
				float scale = UnityEngine.Random.Range(parameters.minMeteorScale, parameters.maxMeteorScale);
				meteor.transform.position = spawnPosition;
				meteor.transform.rotation = spawnRotation;
				meteor.transform.localScale = new Vector3(scale, scale, scale);
				Meteor meteorComponent = meteor.GetComponent<Meteor>();
				meteorComponent.targetChunk = hitChunkAhead.chunk;
				meteorComponent.createMeteorItem = parameters.createMeteorItem;
				meteorComponent.meteorItemExplodesWhenPlayerNear = parameters.meteorItemExplodesWhenPlayerNear;

                MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_WEATHER_METEOR_SPAWN);
            }
		}
	}
	
	/// <summary>
	/// Picks the pool's meteor type. Exploding items (2) take priority over plain items (1);
	/// otherwise a bare meteor (0).
	/// </summary>
	private int GetMeteorType()
	{
		if( parameters.meteorItemExplodesWhenPlayerNear ){
			return 2;
		} else if( parameters.createMeteorItem ){
			return 1;
		} else {
			return 0;
		}
	}
}
