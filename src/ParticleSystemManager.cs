using UnityEngine;

/// <summary>
/// The one-shot effects of a run: sparks where lightning strikes, and the lucky break and shield
/// effects, which follow the transform they are played on while they play. Each is a particle
/// system on a child object, made here when not set.
/// </summary>
public class ParticleSystemManager : MonoBehaviorSingleton<ParticleSystemManager>
{
	public ParticleSystem lightningSparks;
	public ParticleSystem luckyBreakEffect;
	public ParticleSystem shieldEffect;

	private Transform luckyBreakTarget;
	private Transform shieldTarget;

	protected override void Initialize()
	{
		if (lightningSparks == null)
		{
			lightningSparks = MakeSystem("LightningSparks");
		}
		if (luckyBreakEffect == null)
		{
			luckyBreakEffect = MakeSystem("LuckyBreakEffect");
		}
		if (shieldEffect == null)
		{
			shieldEffect = MakeSystem("ShieldEffect");
		}
	}

	public void LateUpdate()
	{
		Follow(luckyBreakEffect, luckyBreakTarget);
		Follow(shieldEffect, shieldTarget);
	}

	public void PlayLightningSparks(Vector3 position)
	{
		lightningSparks.transform.position = position;
		lightningSparks.Play();
	}

	public void PlayLuckyBreakEffect(Transform trans)
	{
		luckyBreakTarget = trans;
		Follow(luckyBreakEffect, trans);
		luckyBreakEffect.Play();
	}

	public void PlayShieldEffect(Transform trans)
	{
		shieldTarget = trans;
		Follow(shieldEffect, trans);
		shieldEffect.Play();
	}

	/// <summary>
	/// Stops every effect and forgets what they followed.
	/// </summary>
	public void Reset()
	{
		lightningSparks.Stop();
		luckyBreakEffect.Stop();
		shieldEffect.Stop();
		luckyBreakTarget = null;
		shieldTarget = null;
	}

	private static void Follow(ParticleSystem system, Transform target)
	{
		if (target != null && system.isPlaying)
		{
			system.transform.position = target.position;
		}
	}

	private ParticleSystem MakeSystem(string systemName)
	{
		GameObject go = new GameObject(systemName);
		go.transform.parent = transform;
		return go.AddComponent<ParticleSystem>();
	}
}
