using UnityEngine;
using Xunit;

public class MissionsTests : Scene
{
	private static string Shown(string path)
	{
		return GameObject.Find(path).GetComponent<GUI3DText>().Text;
	}

	[Fact]
	public void ARunCountsTheActiveMissionsOnTheHudAndACompletedOneEarnsAStar()
	{
		Load("InGame");
		Host.SetKey(KeyCode.Space, true);
		Host.Run(2);
		Host.SetKey(KeyCode.Space, false);
		Host.Run(600);
		Assert.Equal("100/100", Shown("GUI/Hud/Active1/Progress"));
		Assert.True(MissionsManager.Instance.GetActiveMission(0).completed);
		Assert.StartsWith(CharHelper.GetAvatar().flags.collectedCoins + "/200", Shown("GUI/Hud/Active2/Progress"));
		Assert.Equal(1, LevelUpManager.Instance.CurrentXP);
	}
}
