using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the power-up of the avatar's skill at the start of a run: powerUpPrefabs[i] is the
/// object of skill powerUpIds[i]; the avatar, on it, takes it. The power-ups placed are removed when
/// a new run starts.
/// </summary>
public class PowerUpManager : MonoBehaviorSingleton<PowerUpManager>
{
	public int[] powerUpIds = new int[0];

	public GameObject[] powerUpPrefabs = new GameObject[0];

	private List<GameObject> powerUps = new List<GameObject>();

	public void AddPowerUpForAvatar(int skillId, Vector3 position, Quaternion rotation)
	{
		int index = Array.IndexOf(powerUpIds, skillId);
		if (index < 0 || index >= powerUpPrefabs.Length || powerUpPrefabs[index] == null)
		{
			Debug.Log("PowerUpManager: no power-up for skill " + skillId);
			return;
		}
		GameObject powerUp = (GameObject)Instantiate(powerUpPrefabs[index], position, rotation);
		powerUps.Add(powerUp);
		// Placed on the avatar, it touches it: the avatar takes it as the engine hands on a touch.
		Collider touched = powerUp.GetComponent<Collider>();
		if (CharHelper.Available && touched != null)
		{
			CharHelper.GetAvatar().SendMessage("OnTriggerEnter", touched);
		}
	}

	public void Reset()
	{
		foreach (GameObject powerUp in powerUps)
		{
			if (powerUp != null)
			{
				Destroy(powerUp);
			}
		}
		powerUps.Clear();
	}
}
