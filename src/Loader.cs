using UnityEngine;

/// <summary>
/// Scene names and scene loading. Scenes load asynchronously, and the operation is handed to the
/// loading bar so that it shows the progress.
/// </summary>
public class Loader
{
	/// <summary>
	/// The main menu scene; its GUI state has the same name.
	/// </summary>
	public static string GetMainMenuLevelName()
	{
		return "MainMenu";
	}

	/// <summary>
	/// The name of the scene now loaded.
	/// </summary>
	public static string GetLevel()
	{
		return Application.loadedLevelName;
	}

	public static void LoadLevel(string levelName)
	{
		LoadingBar.oper = Application.LoadLevelAsync(levelName);
	}
}
