using UnityEngine;
using Xunit;

public class MainMenuTests : Scene
{
	private static void Press(KeyCode key)
	{
		Host.SetKey(key, true);
		Host.Step();
		Host.SetKey(key, false);
		Host.Run(10);
	}

	[Fact]
	public void EscapeOnTheMainMenuGoesToTheMarketsExitAndQueuesNoPopupOffAndroid()
	{
		Load("MainMenu");
		Press(KeyCode.Escape);
		Press(KeyCode.Escape);
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);
		Assert.False(GUI3DPopupManager.Instance.HasQueuedPopUps());
		Assert.False(Host.HasQuit);
	}
}
