using UnityEngine;

/// <summary>
/// The game's own logging wrapper: writes to the Unity log.
/// </summary>
public class Debuger
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
