using UnityEngine;

/// <summary>
/// Scene helpers.
/// </summary>
public class SceneUtils
{
	/// <summary>
	/// The scene where runs are played is "InGame" (the scene the LoadInGame transitions load).
	/// </summary>
	public static bool IsCurrentSceneInGame()
	{
		return Application.loadedLevelName == "InGame";
	}
}
