/*
 * Saves an FF_GameData and loads it into a new instance, so the values checked can only come from
 * storage. The second test overwrites the stored record and expects the load to keep its defaults.
 */
using Xunit;

public class SaveTests : Scene
{
	[Fact]
	public void ProgressSavedIsLoadedBackThroughThePipeline()
	{
		FF_GameData saved = new FF_GameData();
		saved.PlayerSoftCash = 1234;
		saved.PlayerHardCash = 56;
		saved.PlayerLevel = 4;
		// The asserts read item 110 back at upgrade 2.
		saved.PurchaseItem(110, 2, 1);
		saved.Save();

		FF_GameData loaded = new FF_GameData();
		loaded.Load();
		Assert.Equal(1234, loaded.PlayerSoftCash);
		Assert.Equal(56, loaded.PlayerHardCash);
		Assert.Equal(4, loaded.PlayerLevel);
		Assert.Equal(2, loaded.GetItem(110).Upgrade);
	}

	[Fact]
	public void ACorruptSaveLeavesTheLoadedGameUntouched()
	{
		FF_GameData saved = new FF_GameData();
		saved.PlayerSoftCash = 99;
		saved.Save();
		// The save is kept under GameData_ plus the local user's id. That record is replaced by a
		// string that the load must reject.
		string key = "GameData_" + UnityEngine.Social.localUser.id;
		PlayerPrefsWrapper.SetString(key, "bm90IGEgc2F2ZWQgZ2FtZQ==");

		FF_GameData loaded = new FF_GameData();
		loaded.Load();
		// The fresh instance keeps its defaults, 0 soft cash and no purchased items, rather than
		// the 99 saved before.
		Assert.Equal(0, loaded.PlayerSoftCash);
		Assert.Empty(loaded.PurchasedItems);
	}
}
