using UnityEngine;

/// <summary>
/// The falling particles around the camera that weathers switch on: rain in a lightning storm,
/// ashes in a meteor shower. Each is a particle system on a child object of its own, made here
/// when not set.
/// </summary>
public class SnowfallParticles : MonoBehaviour
{
	public ParticleSystem rainfall;
	public ParticleSystem ashes;

	public void Awake()
	{
		if (rainfall == null)
		{
			rainfall = MakeSystem("Rainfall");
		}
		if (ashes == null)
		{
			ashes = MakeSystem("Ashes");
		}
	}

	private ParticleSystem MakeSystem(string systemName)
	{
		GameObject go = new GameObject(systemName);
		go.transform.parent = transform;
		ParticleSystem system = go.AddComponent<ParticleSystem>();
		system.enableEmission = false;
		system.Play();
		return system;
	}
}
