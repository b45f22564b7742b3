using UnityEngine;

/// <summary>
/// The weather effects that follow the camera: the blizzard (off until a blizzard starts) and the
/// snowfall systems. Both are made as children of this object when not set.
/// </summary>
public class CameraWeatherEffects : MonoBehaviorSingleton<CameraWeatherEffects>
{
	public BlizzardParticles blizzard;
	public SnowfallParticles snowfall;

	protected override void Initialize()
	{
		if (blizzard == null)
		{
			GameObject go = new GameObject("Blizzard");
			go.transform.parent = transform;
			blizzard = go.AddComponent<BlizzardParticles>();
		}
		if (snowfall == null)
		{
			GameObject go = new GameObject("Snowfall");
			go.transform.parent = transform;
			snowfall = go.AddComponent<SnowfallParticles>();
		}
		Reset();
	}

	/// <summary>
	/// Every weather effect off: no blizzard, no rain, no ashes.
	/// </summary>
	public void Reset()
	{
		blizzard.particles.enableEmission = false;
		blizzard.gameObject.SetActive(false);
		snowfall.rainfall.enableEmission = false;
		snowfall.ashes.enableEmission = false;
	}
}
