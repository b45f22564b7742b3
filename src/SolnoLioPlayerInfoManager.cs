using System;
using UnityEngine;

/// <summary>
/// Registers the signed-in player's profile (social id, device, name, gender, birthday, e-mail,
/// location) with the game's backend. The backend is not part of this build, so the profile is
/// only logged.
/// </summary>
public class SolnoLioPlayerInfoManager
{
	private static SolnoLioPlayerInfoManager instance;

	public static SolnoLioPlayerInfoManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SolnoLioPlayerInfoManager();
			}
			return instance;
		}
	}

	public void AddPlayerInfo(string id, string deviceId, string name, string username, bool male, DateTime birthday, string email, string location, string locationId)
	{
		Debug.Log("SolnoLioPlayerInfoManager.AddPlayerInfo: " + id + " (" + name + "), no backend to register with");
	}
}
