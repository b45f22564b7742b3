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

	[Fact]
	public void TheGoreCheckboxChangesTheSetting()
	{
		ConfigParams.Instance.SetGore(true);
		Load("MainMenu");
		Go("GoSettings");
		Tap("GoreCheckbox");
		Assert.False(ConfigParams.Instance.UseGore());
		Tap("GoreCheckbox");
		Assert.True(ConfigParams.Instance.UseGore());
	}

	[Fact]
	public void TheQualityOptionsChangeTheSetting()
	{
		ConfigParams.Instance.SetQualitySettings(ConfigParams.Quality.LOW);
		Load("MainMenu");
		Go("GoSettings");
		GameObject option = new GameObject("Quality");
		option.SetActive(false);
		option.transform.parent = GameObject.Find("Settings").transform;
		foreach (ConfigParams.Quality quality in new[] { ConfigParams.Quality.LOW, ConfigParams.Quality.HIGH })
		{
			GameObject box = new GameObject("Quality" + quality);
			box.transform.parent = option.transform;
			box.transform.position = new Vector3((int)quality * 10f, 300f, 0f);
			box.AddComponent<GUI3DCheckbox>().ObjectSize = new Vector2(64f, 64f);
			box.AddComponent<QualitySettingCheckbox>().QualitySetting = quality;
		}
		option.AddComponent<GUI3DOption>();
		option.AddComponent<SelectQualitySettings>();
		option.SetActive(true);
		Tap("QualityHIGH");
		Assert.Equal(ConfigParams.Quality.HIGH, ConfigParams.Instance.GetQualitySettings());
		Assert.False(option.transform.Find("QualityLOW").GetComponent<GUI3DCheckbox>().Checked);
	}
}

public class ListTests : Scene
{
	[Fact]
	public void APooledPageSliderPagesForwardAndBackAndItsCounterFollows()
	{
		GameObject template = new GameObject("ItemView");
		template.SetActive(false);
		template.AddComponent<ShopPageSliderItem>();
		GameObject list = new GameObject("ShopList");
		list.SetActive(false);
		ShopPageSlider slider = list.AddComponent<ShopPageSlider>();
		slider.ItemTemplate = template.GetComponent<ShopPageSliderItem>();
		PageCounter counter = new GameObject("PageCounter").AddComponent<PageCounter>();
		counter.gameObject.SetActive(false);
		counter.PageSlider = slider;
		list.SetActive(true);
		counter.gameObject.SetActive(true);
		foreach (ItemInfo item in Shop.Instance.GetItemsByType("Gear"))
		{
			slider.AddItem(item);
		}
		slider.Refresh();
		Host.Run(5);
		int pages = slider.PagesCount;
		Assert.True(pages > 1);
		GUI3DObject[] bullets = counter.GetComponentsInChildren<GUI3DObject>();
		Assert.Equal(pages, bullets.Length);
		GUI3DSkinType current = bullets[0].Skin;

		slider.CurrentPage++;
		Host.Run(30);
		Assert.Equal(1, slider.CurrentPage);
		Assert.Equal(current, bullets[1].Skin);
		Assert.NotEqual(current, bullets[0].Skin);

		slider.CurrentPage--;
		slider.CurrentPage--;
		Host.Run(30);
		Assert.Equal(0, slider.CurrentPage);
		Assert.Equal(current, bullets[0].Skin);
	}
}
