using System;
using UnityEngine;

/// <summary>
/// Asks the game's backend for today's date, so that daily rewards don't follow the device clock.
/// The backend is not part of this build, so the answer is DateTime.MinValue (no server date).
/// </summary>
public class ServerDate
{
	private static ServerDate instance;

	public static ServerDate Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ServerDate();
			}
			return instance;
		}
	}

	public void GetServerDate(ServerDateBackEndRes onDate)
	{
		Debug.Log("ServerDate.GetServerDate: no server date backend");
		onDate(DateTime.MinValue);
	}
}
