using UnityEngine;
using Xunit;

public class InterfaceTests : Scene
{
	[Fact]
	public void TheGameStartsLoadsItsSettingsAndReachesTheMainMenu()
	{
		PlayerPrefsWrapper.SetInt("Gore", 0);
		Program.BuildScene("Startup");
		Host.Run(30);
		Assert.False(ConfigParams.Instance.UseGore());
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("MainMenu", State);
	}

	[Fact]
	public void MainMenuTransitionsMoveBetweenScreensAndLoadTheGame()
	{
		Load("MainMenu");
		Go("GoMainMenu");
		Assert.Equal("MainMenu", State);
		Assert.True(GUI3DManager.Instance.IsActive("MainMenu"));
		Go("GoSettings");
		Assert.Equal("Settings", State);
		Assert.False(GUI3DManager.Instance.IsActive("MainMenu"));
		Go("GoCredits");
		Assert.Equal("Credits", State);
		Go("Back");
		Go("Back");
		Assert.Equal("MainMenu", State);
		Go("GoShop");
		Assert.Equal("Shop", State);
		Go("Back");
		Go("LoadInGame");
		Assert.Equal("InGame", Application.loadedLevelName);
	}

	[Fact]
	public void APressedButtonRunsItsHandlersUnlessDisabled()
	{
		Load("MainMenu");
		Go("GoMainMenu");
		Go("GoSettings");
		GUI3DButton quit = GameObject.Find("QuitButton").GetComponent<GUI3DButton>();
		quit.SetEnable(false);
		Tap("QuitButton");
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);

		quit.SetEnable(true);
		Tap("QuitButton");
		Assert.Equal("Confirm", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("Yes");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void TheExitPopupHandsItsResultToItsHandler()
	{
		Load("MainMenu");
		Go("GoMainMenu");
		PressEscape();
		Assert.Equal("ExitGame", GUI3DPopupManager.Instance.CurrentPopupName());
		Tap("No");
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);
		Assert.False(Host.HasQuit);

		PressEscape();
		Tap("Yes");
		Assert.True(Host.HasQuit);
	}

	private static void PressEscape()
	{
		Host.SetKey(KeyCode.Escape, true);
		Host.Step();
		Host.SetKey(KeyCode.Escape, false);
		Host.Run(10);
	}

	[Fact]
	public void TheGoreCheckboxChangesTheSetting()
	{
		ConfigParams.Instance.SetGore(true);
		Load("MainMenu");
		Go("GoMainMenu");
		Go("GoSettings");
		Tap("GoreCheckbox");
		Assert.False(ConfigParams.Instance.UseGore());
		Tap("GoreCheckbox");
		Assert.True(ConfigParams.Instance.UseGore());
	}
}
