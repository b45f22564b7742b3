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
		Assert.NotEqual("MainMenu", Application.loadedLevelName);
		// The loader waits for the quality plugin (no reply here: its timeout), then the splash.
		Host.Run((int)((LoadScene.QUALITY_PLUGIN_TIMEOUT + 2.5f) * 60f));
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
		MainMenuQuit quit = GameObject.Find("MainMenu").GetComponent<MainMenuQuit>();
		GUI3DPopupManager.Instance.ShowPopup("ExitGame", "?", "?", quit.OnClose);
		Host.Step();
		Tap("No");
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);
		Assert.False(Host.HasQuit);

		GUI3DPopupManager.Instance.ShowPopup("ExitGame", "?", "?", quit.OnClose);
		Host.Step();
		Tap("Yes");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void ASecondPopupWaitsForTheFirstAndGetsItsOwnResult()
	{
		Load("MainMenu");
		GUI3DPopupManager.PopupResult result = GUI3DPopupManager.PopupResult.Cancel;
		GUI3DPopupManager.Instance.ShowPopup("ExitGame");
		GUI3DPopupManager.Instance.ShowPopup("Confirm", "Sure?", "Quit", r => result = r);
		Assert.Equal("ExitGame", GUI3DPopupManager.Instance.CurrentPopupName());
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		Host.Step();
		Assert.Equal("Confirm", GUI3DPopupManager.Instance.CurrentPopupName());
		Assert.Equal(GUI3DPopupManager.PopupResult.Cancel, result);
		Tap("Yes");
		Assert.Equal(GUI3DPopupManager.PopupResult.Yes, result);
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);
	}

	[Fact]
	public void ATransitionAskedForDuringAnotherIsDroppedUnlessQueued()
	{
		Load("MainMenu");
		bool? dropped = null;
		GUI3DManager.Instance.ExecuteTransition("GoSettings");
		GUI3DManager.Instance.ExecuteTransition("GoShop", res => dropped = !res);
		GUI3DManager.Instance.ExecuteTransition("GoCredits", true);
		Host.Run(120);
		Assert.True(dropped);
		Assert.Equal("Credits", State);
	}
}
