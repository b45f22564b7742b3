using UnityEngine;

/// <summary>
/// The ring shown when the magnet pulls in a pickup. Nothing is drawn: it holds whether it is
/// still playing.
/// </summary>
public class MagnetParticleEffect : MonoBehaviour
{
	public float duration = 0.5f;

	[HideInInspector]
	public bool playing;

	private float timeLeft;

	public void PlayEffect(float radius)
	{
		timeLeft = duration;
		playing = true;
	}

	public void Update()
	{
		if (playing)
		{
			timeLeft -= Time.deltaTime;
			playing = timeLeft > 0f;
		}
	}
}
