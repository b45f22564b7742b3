using UnityEngine;

/// <summary>
/// The blizzard's snow in front of the camera: the particle system on this object (one is added
/// when the object has none).
/// </summary>
public class BlizzardParticles : MonoBehaviour
{
	private ParticleSystem system;

	public ParticleSystem particles
	{
		get
		{
			if (system == null)
			{
				system = GetComponent<ParticleSystem>();
				if (system == null)
				{
					system = gameObject.AddComponent<ParticleSystem>();
				}
			}
			return system;
		}
	}
}
