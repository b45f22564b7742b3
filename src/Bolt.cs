using UnityEngine;

/// <summary>
/// The bolt that stands in for the avatar while it warps. When it is removed it leaves its burst
/// of particles behind: the particles are taken off the bolt, played where it was, and go after
/// particlesLife seconds. A particle system is made on a child when none is set.
/// </summary>
public class Bolt : MonoBehaviour
{
	public ParticleSystem particles;
	public float particlesLife = 2f;

	public void Awake()
	{
		if (particles == null)
		{
			GameObject go = new GameObject("BoltParticles");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			particles = go.AddComponent<ParticleSystem>();
		}
	}

	public void PlayParticles()
	{
		particles.transform.parent = null;
		particles.transform.position = transform.position;
		particles.Play();
		Destroy(particles.gameObject, particlesLife);
	}
}
