/*
 * Runs the lightning-storm weather. On start it tints the scene, enables rain particles and shows
 * a rotating vortex in the sky. Each update keeps the vortex ahead of the camera, fading its alpha
 * up and down over the whole run, and plays background thunder at random intervals. Outside the
 * fade-in and fade-out windows, and only for non-cosmetic runs, it also strikes pooled lightning
 * onto open track ahead of the avatar. On stop it credits survival counters, returns all lightning
 * to the pool and hides the rain and vortex. The per-level tuning comes from
 * LightningParametersPerLevel, picked by level.
 */
using UnityEngine;
using System;

/// <summary>
/// Per-level tuning for strikes: how far ahead of the avatar they land, how long each bolt lives,
/// how long the gaps are, and whether bolts move and how fast.
/// </summary>
[Serializable]
public class LightningParametersPerLevel {
	public bool moveLightning;
	public float lightningAheadDistanceMin = 100;
	public float lightningAheadDistanceMax = 300;
	public float lightningMinLife = 3;
	public float lightningMaxLife = 7;
	public float minTimeBetweenLightnings = 1;
	public float maxTimeBetweenLightnings = 2;
    public float moveLightningSpeed = 5f;
}

public class WeatherLightning : Weather {
	public GameObject meteorStormVortex;
	public GameObject vortexMesh;
	public Gradient flashGradient = new Gradient();
	public Color skyColor = Color.red;
	public Color vortexColor = Color.red;
	public Color weatherColor = Color.red;
	public float weatherColorTransitionTime = 1f;
	public float meteorTargetDistance = 200f;
	public LightningParametersPerLevel[] parametersPerLevel;
	public float thunderSoundMinTime = 2;
	public float thunderSoundMaxTime = 5;

	private float nextLightningTime;
	private LightningParametersPerLevel parameters;
	private Vector3 vortexVel;
	private Material vortexMaterial;
    private float nextThunderSoundTime;

	/// <summary>
	/// Unparenting lets the vortex be placed in world space every frame. The material is fetched
	/// once, and its tint alpha is then changed each update.
	/// </summary>
	public void Awake() {
		meteorStormVortex.SetActive( false );
		meteorStormVortex.transform.parent = null;
		vortexMaterial = vortexMesh.renderer.material;
        MonoBehaviorSingleton<LightningPool>.Instance.characterBaseTint = weatherColor;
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
	protected override void OnStartWeather () 
	{
		startResurectNo = CharHelper.GetAvatar().flags.UseResurrectAll;
		// Levels past the end of the table reuse its last entry.
		if( level < parametersPerLevel.Length ) {
			parameters = parametersPerLevel[level];
		} else {
			parameters = parametersPerLevel[parametersPerLevel.Length - 1];
		}

        if (QualityManager.HasWeatherParticles()) {
            MonoBehaviorSingleton<CameraWeatherEffects>.Instance.snowfall.rainfall.enableEmission = true;
        }
		// The first strike and the first thunder get their own random delays, counted down in
		// OnUpdateWeather.
		nextLightningTime = UnityEngine.Random.Range (parameters.minTimeBetweenLightnings, parameters.maxTimeBetweenLightnings);
        nextThunderSoundTime = UnityEngine.Random.Range( thunderSoundMinTime, thunderSoundMaxTime );
		MonoBehaviorSingleton<LightingManager>.Instance.TintSceneTowards( weatherColor, skyColor, weatherColor, weatherColorTransitionTime );

		if( QualityManager.IsAtLeastQuality( Quality.STANDARD ) ) {
			// Zeroing y keeps the vortex level with the camera's heading. The vector is not
			// renormalised, so a pitched camera places the vortex less than 600 units ahead. For
			// example, a 30° pitch gives about 520.
			Vector3 forward = Camera.main.transform.forward; forward.y = 0;
			meteorStormVortex.SetActive( true );
			meteorStormVortex.transform.position = Camera.main.transform.position + forward * 600 + Vector3.up * 250;
			// The vortex yaws at -30° per second of elapsed time. Its alpha starts at 0 and rises
			// in OnUpdateWeather.
			meteorStormVortex.transform.rotation = Quaternion.Euler( 0, -( totalDuration - duration ) * 30, 0 );
			vortexColor.a = 0;
			vortexMaterial.SetColor( "_TintColor", vortexColor );
		}
	}
    protected override void OnStopWeather () 
	{
		stopResurectNo = CharHelper.GetAvatar().flags.UseResurrectAll;
		// Survival credit needs an unchanged resurrection count and a living avatar. Only levels
		// 1, 2 and 4 have per-level counters.
		if( stopResurectNo == startResurectNo && CharHelper.GetAvatar().Alive ) {
			MissionAchieveManager.CJPassLightningStorm++;
			PlayerAvatar playerAvatar = CharHelper.GetAvatar();
			if( level == 1 ) {
				playerAvatar.flags.SurviveLightningStorm1All++;
			} else if( level == 2 ) {
				playerAvatar.flags.SurviveLightningStorm2All++;
			} else if( level == 4 ) {
				playerAvatar.flags.SurviveLightningStorm4All++;
			} else {

			}
		}
        MonoBehaviorSingleton<LightningPool>.Instance.ReturnAll();
        if (QualityManager.HasWeatherParticles()) {
            MonoBehaviorSingleton<CameraWeatherEffects>.Instance.snowfall.rainfall.enableEmission = false;
        }
		meteorStormVortex.SetActive( false );
	}
    protected override void OnUpdateWeather () 
	{
		if( QualityManager.IsAtLeastQuality( Quality.STANDARD ) ) {
			// vortexFade goes from 0 to 1 over the whole run. The alpha below is a triangle: 0 at
			// the start, 1 at the midpoint, 0 at the end. For example, vortexFade 0.25 gives (0.5
			// - 0.25) * 2 = 0.5.
			float vortexFade = Mathf.Clamp01( ( totalDuration - duration ) / totalDuration );
			Vector3 forward = Camera.main.transform.forward; forward.y = 0;
			Vector3 position = Camera.main.transform.position + forward * 600 + Vector3.up * 250;
			// SmoothDamp with a smoothing time of 2 seconds makes the vortex trail the camera
			// instead of snapping to it.
			meteorStormVortex.transform.position = Vector3.SmoothDamp( meteorStormVortex.transform.position, position, ref vortexVel, 2 );
			meteorStormVortex.transform.rotation = Quaternion.Euler( 0, -( totalDuration - duration ) * 30, 0 );
			vortexColor.a = (0.5f - Mathf.Abs( vortexFade - 0.5f )) * 2;
			vortexMaterial.SetColor( "_TintColor", vortexColor );
		}

        // Thunder keeps playing even for cosmetic runs and during the fade windows.
        nextThunderSoundTime -= Time.deltaTime;
        if( nextThunderSoundTime < 0 ) {
            nextThunderSoundTime = UnityEngine.Random.Range( thunderSoundMinTime, thunderSoundMaxTime );
            MonoBehaviorSingleton<SoundManager>.Instance.PlayFx( SndIdInGame.SND_WEATHER_LIGHTNING_BACKGROUND );
        }

		// No strikes during the first or last weatherColorTransitionTime seconds, nor when the
		// weather is cosmetic.
		if( !cosmetic && totalDuration - duration > weatherColorTransitionTime && duration > weatherColorTransitionTime ) {
			nextLightningTime -= Time.deltaTime;
			if (nextLightningTime < 0) {
				nextLightningTime = UnityEngine.Random.Range (parameters.minTimeBetweenLightnings, parameters.maxTimeBetweenLightnings);
				AddLightning ();
			}
		}
	}
	
	private void AddLightning()
	{
		PlayerAvatar avatar = CharHelper.GetAvatar();
        if( !avatar )
        {
            return;
        }
		
		TrackChunkHitInfo hitInfo = avatar.physics.lastChunkBelowHitInfo;
		if( hitInfo.chunk != null )
		{
			// The distance falls in one of two bands. Example: with min 100 and max 300 the step
			// is 200. The base distance is 100–150, and half the time 100–150 is added, giving
			// 200–300.
			float lightningAheadDistanceStep = parameters.lightningAheadDistanceMax - parameters.lightningAheadDistanceMin;
			float distance = UnityEngine.Random.Range( parameters.lightningAheadDistanceMin, parameters.lightningAheadDistanceMin + lightningAheadDistanceStep * 0.25f );
            if( UnityEngine.Random.value > 0.5f ) {
                distance += lightningAheadDistanceStep * UnityEngine.Random.Range( 0.5f, 0.75f );
            }
			TrackChunkHitInfo hitChunkAhead = MonoBehaviorSingleton<TrackManager>.Instance.CurrentPath.GetChunkAheadInfo(hitInfo.chunk, hitInfo.waypoint.trackDistanceAbsolute, distance );
			
			// A strike needs a chunk without a ceiling and with a floor, and is skipped inside a
			// portal or during the tutorial.
			if(hitChunkAhead.chunk != null 
			&& !hitChunkAhead.chunk.sidewallMeshGenerator.hasCeiling 
			&& hitChunkAhead.chunk.trackMeshGenerator.hasFloor
			&& !MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal
			&& !MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive )
			{		
				// The sideways offset stays within ±0.7 of the waypoint's half width, so bolts
				// land on the track.
				Vector3 lightningPosition = hitChunkAhead.waypoint.GetTrackPosition( UnityEngine.Random.Range(-UnityEngine.Random.value * 0.7f * hitChunkAhead.waypoint.halfWidth, UnityEngine.Random.value * 0.7f * hitChunkAhead.waypoint.halfWidth) );
				GameObject lightning = MonoBehaviorSingleton<LightningPool>.Instance.GetLightning( parameters.lightningMinLife, parameters.lightningMaxLife );
				// If the pool has no free bolt, the strike is dropped.
				if( !lightning )
				{
					return;
				}
				lightning.transform.position = lightningPosition;
				// The bolt points up with a small random tilt of up to about 0.2 of a unit vector.
				lightning.transform.rotation = Quaternion.LookRotation( ( Vector3.up + UnityEngine.Random.insideUnitSphere * 0.2f ).normalized );
	            Lightning lightning1 = lightning.GetComponent<Lightning>();
				lightning1.move = parameters.moveLightning;
                lightning1.moveSpeed = parameters.moveLightningSpeed;
                // The screen flashes unless the avatar is dead by electrocution.
                if (avatar.Alive || (avatar.flags.deathType != AvatarDeathType.Electrocuted))
                {
                    MonoBehaviorSingleton<LightingManager>.Instance.enterFlashMode(flashGradient, 0.4f);
                }
	            RaycastHit hit;
	            // Casts 60 units down from 30 above the point, so surfaces up to 30 units above or
	            // below count. On a hit, sparks appear 2 units off the surface and the bolt snaps
	            // onto it; otherwise it stays at the track position.
	            if( Physics.Raycast( lightningPosition + Vector3.up * 30, Vector3.down, out hit, 60, 10240 ) ) {
	            	MonoBehaviorSingleton<ParticleSystemManager>.Instance.PlayLightningSparks( hit.point + hit.normal * 2 );
	            	lightning.transform.position = hit.point;
	            }
            }
		}
	}
}
