using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Startup hook for the BlackBerry platform; Awake currently does nothing.
/// </summary>
public class StartupBlackberry : MonoBehaviour
{
	private static ISocialPlatform platform=null;

	private void Awake() {
	}
}
