/*
 * Follows the game from the Startup scene to the main menu and between the main menu's screens. It
 * moves by GUI transitions and taps, then reads the transition State, the active GUI and the
 * loaded level name.
 */
using UnityEngine;
using Xunit;

public class InterfaceTests : Scene
{
	[Fact]
	public void TheGameStartsLoadsItsSettingsAndReachesTheMainMenu()
	{
		// Gore is stored as off before the scene is built, so ConfigParams must read it back as
		// not used.
		PlayerPrefsWrapper.SetInt("Gore", 0);
		Program.BuildScene("Startup");
		Host.Run(30);
		Assert.False(ConfigParams.Instance.UseGore());
		// Thirty frames in, the loader is still waiting.
		Assert.NotEqual("MainMenu", Application.loadedLevelName);
		// The loader waits for the quality plugin (no reply here: its timeout), then the splash.
		Host.Run((int)((LoadScene.QUALITY_PLUGIN_TIMEOUT + 2.5f) * 60f));
		// The timeout, plus the 2.5 seconds of splash, turned into frames at 60 a second, is
		// enough for both the MainMenu level and its GUI state to be in place.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("MainMenu", State);
	}

	[Fact]
	public void MainMenuTransitionsMoveBetweenScreensAndLoadTheGame()
	{
		Load("MainMenu");
		Assert.Equal("MainMenu", State);
		Assert.True(GUI3DManager.Instance.IsActive("MainMenu"));
		Go("GoSettings");
		Assert.Equal("Settings", State);
		// Going to Settings deactivates the MainMenu GUI.
		Assert.False(GUI3DManager.Instance.IsActive("MainMenu"));
		Go("GoCredits");
		Assert.Equal("Credits", State);
		Go("Back");
		// The first Back returns from Credits to Settings and the second returns to the main menu.
		Go("Back");
		Assert.Equal("MainMenu", State);
		Go("GoShop");
		Assert.Equal("Shop", State);
		Go("Back");
		Go("LoadInGame");
		// LoadInGame loads the InGame level itself rather than a GUI state.
		Assert.Equal("InGame", Application.loadedLevelName);
	}

	[Fact]
	public void TheSettingsQuitButtonAsksAndQuitsOnYes()
	{
		Load("MainMenu");
		Go("GoSettings");
		Tap("QuitButton");
		// Quit first opens a Confirm popup, and only Yes makes the Host record a quit.
		Assert.Equal("Confirm", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("Yes");
		Assert.True(Host.HasQuit);
	}
}
