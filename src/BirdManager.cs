using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends birds across the sky ahead of the player, when the game mode allows flying birds: every
/// minTimeBetweenBirds to maxTimeBetweenBirds seconds one sets off aheadDistance in front of the
/// player and flyHeight up, to one side, and flies across at flySpeed for birdLife seconds. Reset
/// removes them all.
/// </summary>
public class BirdManager : MonoBehaviorSingleton<BirdManager>
{
	private class Bird
	{
		public Transform trans;
		public Vector3 velocity;
		public float life;
	}

	public float minTimeBetweenBirds = 5f;
	public float maxTimeBetweenBirds = 15f;
	public float aheadDistance = 120f;
	public float flyHeight = 30f;
	public float flySpeed = 15f;
	public float birdLife = 10f;

	private List<Bird> birds = new List<Bird>();
	private float nextBirdTime;

	protected override void Initialize()
	{
		nextBirdTime = Random.Range(minTimeBetweenBirds, maxTimeBetweenBirds);
	}

	public void Reset()
	{
		for (int i = 0; i < birds.Count; i++)
		{
			Destroy(birds[i].trans.gameObject);
		}
		birds.Clear();
		nextBirdTime = Random.Range(minTimeBetweenBirds, maxTimeBetweenBirds);
	}

	public void Update()
	{
		if (PauseManager.Pause)
		{
			return;
		}
		for (int i = birds.Count - 1; i >= 0; i--)
		{
			birds[i].trans.position += birds[i].velocity * Time.deltaTime;
			birds[i].life -= Time.deltaTime;
			if (birds[i].life <= 0f)
			{
				Destroy(birds[i].trans.gameObject);
				birds.RemoveAt(i);
			}
		}
		nextBirdTime -= Time.deltaTime;
		PlayerAvatar player = CharHelper.GetAvatar();
		if (nextBirdTime < 0f && player != null && GameModeManager.AllowFlyingBirds())
		{
			nextBirdTime = Random.Range(minTimeBetweenBirds, maxTimeBetweenBirds);
			AddBird(player.trans);
		}
	}

	private void AddBird(Transform playerTransform)
	{
		float side = Random.value < 0.5f ? -1f : 1f;
		Bird bird = new Bird();
		bird.trans = new GameObject("Bird").transform;
		bird.trans.parent = transform;
		bird.trans.position = playerTransform.position + playerTransform.forward * aheadDistance + Vector3.up * flyHeight - playerTransform.right * side * flySpeed * birdLife * 0.5f;
		bird.velocity = playerTransform.right * side * flySpeed;
		bird.trans.rotation = Quaternion.LookRotation(bird.velocity);
		bird.life = birdLife;
		birds.Add(bird);
	}
}
