/*
 * On Awake, turns on PlayGameServices debug logging, then initializes it.
 */
using UnityEngine;

public class StartupAndroid : MonoBehaviour
{
	public void Awake()
	{
		PlayGameServices.enableDebugLog(true);
        PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
	}
}
