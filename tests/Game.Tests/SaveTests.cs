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
		string key = "GameData_" + UnityEngine.Social.localUser.id;
		PlayerPrefsWrapper.SetString(key, "bm90IGEgc2F2ZWQgZ2FtZQ==");

		FF_GameData loaded = new FF_GameData();
		loaded.Load();
		Assert.Equal(0, loaded.PlayerSoftCash);
		Assert.Empty(loaded.PurchasedItems);
	}

	[Fact]
	public void ACloudSyncAddsTheLocalChangesToTheServerCopy()
	{
		FF_GameData server = new FF_GameData();
		server.SetPlayerSoftCashWithoutEvent(1000);
		server.PurchaseItem(4002, 0, 1);
		object serverSide = Serialize(server);

		FF_GameData local = new FF_GameData();
		local.PlayerSoftCash = 250;
		local.PurchaseItem(4003, 0, 1);
		object merged = null;
		new GD_MergeCommand(local, serverSide, Serialize(local), result => merged = result, error => Assert.Fail(error)).Execute();
		new GD_DeserializeCommand(local, merged, gd => { }, error => Assert.Fail(error)).Execute();
		Assert.Equal(1250, local.PlayerSoftCash);
		Assert.NotNull(local.GetItem(4002));
		Assert.NotNull(local.GetItem(4003));
	}

	private static object Serialize(GameData gd)
	{
		object tree = null;
		new GD_SerializeCommand(gd, result => tree = result, error => Assert.Fail(error)).Execute();
		return tree;
	}

	[Fact]
	public void AChangedSettingIsReadBackFromPlayerPrefs()
	{
		ConfigParams settings = ConfigParams.Instance;
		settings.LoadSettings();
		settings.SetGore(false);
		settings.SetQualitySettings(ConfigParams.Quality.HIGH);
		settings.SaveSettings();
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Host.PrefsPath = UnityEngine.Host.PrefsPath;

		settings.SetGore(true);
		settings.SetQualitySettings(ConfigParams.Quality.LOW);
		settings.LoadSettings();
		Assert.False(settings.UseGore());
		Assert.Equal(ConfigParams.Quality.HIGH, settings.GetQualitySettings());

		SoundManager sound = new UnityEngine.GameObject("Sound").AddComponent<SoundManager>();
		sound.MusicVolume = 0;
		UnityEngine.Object.DestroyImmediate(sound.gameObject);
		Assert.Equal(0, new UnityEngine.GameObject("Sound").AddComponent<SoundManager>().MusicVolume);
	}
}

public class BackendTests : Scene
{
	[Fact]
	public void AWebStoreReadEndsInTheErrorPathWithNoNetwork()
	{
		GarvaRoDataStore store = new GarvaRoDataStore();
		bool? answer = null;
		store.ReadData("player", (res, data) => answer = res);
		for (int frame = 0; frame < 10 && answer == null; frame++)
		{
			store.Update();
			UnityEngine.Host.Step();
		}
		Assert.False(answer);
	}
}
