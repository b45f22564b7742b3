// Stand-in for the Unity engine's ParticleSystem (plain: holds its settings, emits nothing, see README).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
		}

		// No particles ever live: the system is alive only while playing.
		public bool IsAlive(bool withChildren)
		{
			return isPlaying;
		}
	}
}
