/*
 * Walks the shop screens through taps and transitions. It checks cash, hard cash, stamina, owned
 * items and which popup opens. Paid packs are settled only by a ConfirmPurchase message sent
 * straight to the Shop object. That lets a test show that nothing is credited before the message
 * and that the item or bucks arrive after it. The constructor runs after the base Scene's and
 * marks the first-launch gift as already given.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop's screens as the start builds them: Preferences_New, SelectItem, the shop's tabs,
/// the bucks packs, stamina and the guess.
/// </summary>
public class ShopScreensTests : Scene
{
	public ShopScreensTests()
	{
		// Not the first launch, whose stamina gift would count in.
		PlayerPrefs.SetString("Givetili", "Has");
	}

	/// <summary>
	/// Short forms for the game data, the name of the current popup and the text under a path. Text
	/// reads the first GUI3DText in that object or in its children.
	/// </summary>
	private static GameData Data
	{
		get { return GameDataBase<GameData>.Instance; }
	}

	private static string Popup
	{
		get { return GUI3DPopupManager.Instance.CurrentPopupName(); }
	}

	private static string Text(string path)
	{
		return GameObject.Find(path).GetComponentInChildren<GUI3DText>().Text;
	}

	[Fact]
	public void TheStartButtonSpendsAStaminaPointAndWithNoneLeftOffersTheStaminaPacks()
	{
		// Stamina is timed from the login time, and setting it to now keeps any refill out of the
		// count.
		StaminaManager.SetLogInTime(DateTime.Now);
		Data.PlayerStrength = 1;
		Load("MainMenu");
		Tap("ChallengeMode");
		Tap("Level1");
		Go("Back");
		Go("Back");
		Tap("ClassicMode");
		Tap("GUI/Preferences_New/Start_Game");
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.Equal(GameMode.Normal, LevelStartPreferences.GameMode);
		Load("MainMenu");
		Tap("ClassicMode");
		Tap("GUI/Preferences_New/Start_Game");
		// With 0 stamina the second start is refused with StrengthWarn. Accepting that leads to
		// StaminaSupply, and accepting again still leaves 0 stamina on the main menu.
		Assert.Equal(0, Data.PlayerStrength);
		Assert.Equal("StrengthWarn", Popup);
		Tap("GUI/StrengthWarn/Yes");
		Assert.Equal("StaminaSupply", Popup);
		Tap("GUI/StaminaSupply/Yes");
		Assert.Equal(0, Data.PlayerStrength);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StaminaRefillsAPointEachHalfHour()
	{
		// At one point per 30 minutes, 75 minutes give 2 whole points starting from 0. The 15
		// minutes left over do not count.
		StaminaManager.SetLogInTime(DateTime.Now.AddMinutes(-75));
		Data.PlayerStrength = 0;
		Load("MainMenu");
		Go("GoPreferences_New");
		Assert.Equal(2, Data.PlayerStrength);
	}

	[Fact]
	public void ACharacterAndABoardAreBoughtWithSkulliesAndStayEquippedAfterARestart()
	{
		Load("MainMenu");
		Go("GoPreferences_New");
		Tap("GUI/Preferences_New/Btn_Right");
		// With 1999, Buy brings up only ConfirmWarn, and item 2 stays unbought. With 4000, the
		// character and then board 4002 are bought, leaving 0.
		Data.PlayerSoftCash = 1999;
		Tap("GUI/Preferences_New/BuyPanel/Buy_Button");
		Assert.Equal("ConfirmWarn", Popup);
		Assert.False(Shop.Instance.HasPurchasedItem(2));
		Tap("GUI/ConfirmWarn/No");
		Data.PlayerSoftCash = 4000;
		Tap("GUI/Preferences_New/BuyPanel/Buy_Button");
		Assert.Equal(2, Shop.Instance.GetCurrentCharacter().Id);

		Tap("GUI/Preferences_New/SelectSnowboard");
		Tap("GUI/SelectItem/btn_Right");
		Tap("GUI/SelectItem/BuyItem_Btn");
		Tap("GUI/SelectItem/btn_Equip");
		Assert.Equal(0, Data.PlayerSoftCash);
		Assert.Equal(4002, Shop.Instance.GetCurrentSnowboard().Id);

		// A restart in place: the engine is reset, the same prefs file is kept, fresh game data is
		// made and the Startup scene is built. The equipped character and board must then come
		// back from what was saved.
		Host.Quit();
		Host.Reset();
		Host.PrefsPath = Host.PrefsPath;
		PlayerAccount.GameData = new FF_GameData();
		Program.BuildScene("Startup");
		Host.Run(30);
		Assert.Equal(2, Shop.Instance.GetCurrentCharacter().Id);
		Assert.Equal(4002, Shop.Instance.GetCurrentSnowboard().Id);
	}

	[Fact]
	public void AGiftPackCharacterIsHandedOverOnlyWhenTheBillingConfirmsItsPack()
	{
		Load("MainMenu");
		Data.PlayerSoftCash = 30000;
		Go("GoPreferences_New");
		// Nine taps to the right reach the character that is sold as a gift pack.
		for (int i = 0; i < 9; i++)
		{
			Tap("GUI/Preferences_New/Btn_Right");
		}
		Assert.Equal("9 元", GameObject.Find("GUI/Preferences_New").GetComponent<Preferences_New>().AvatarPrice.Text);
		Tap("GUI/Preferences_New/BuyPanel/Buy_Button");
		Assert.Equal("Gift_jueseYisheng", Popup);
		Tap("GUI/Gift_jueseYisheng/Yes");
		// The shop's item (the fourth of the Characters tab's second page) opens the same pack.
		Tap("GUI/Preferences_New/BackButton");
		Go("GoShop");
		Tap("GUI/Shop/Tabs/Characters");
		Tap("GUI/Shop/Tabs/CharactersPage/Next");
		// The same pack, opened from the shop's Characters tab. Accepting it takes no skullies and
		// hands over nothing yet.
		Tap("GUI/Shop/Tabs/CharactersPage/Page/ShopItem(Clone)/Button 4");
		Assert.Equal("Gift_jueseYisheng", Popup);
		Tap("GUI/Gift_jueseYisheng/Yes");
		Assert.False(Shop.Instance.HasPurchasedItem(10));
		Assert.Equal(30000, Data.PlayerSoftCash);

		// The billing's confirmation arrives as a message. After it, character 10 is equipped.
		Shop.Instance.SendMessage("ConfirmPurchase", "0|1");
		Assert.Equal(10, Shop.Instance.GetCurrentCharacter().Id);
	}

	[Fact]
	public void AnUpgradeBoughtInTheShopShowsItsNextPrice()
	{
		Load("MainMenu");
		Data.PlayerSoftCash = 500;
		Go("GoShop");
		Tap("GUI/Shop/Tabs/Upgrades");
		// SelectItem, saved hidden, has not woken: the buy button's refresh of it is skipped.
		Assert.False(SelectItem.Instance);
		Tap("GUI/Shop/Tabs/UpgradesPage/Page/ShopItem(Clone)/BuyButton");
		Assert.Equal(1, Shop.Instance.GetItem(101).Upgrades);
		Assert.Equal(0, Data.PlayerSoftCash);
		// 500 pays exactly for the first level of upgrade 101. The next level's price, 1,000, then
		// shows on the item.
		Assert.Equal("1,000", Text("GUI/Shop/Tabs/UpgradesPage/Page/ShopItem(Clone)/Price"));
	}

	[Fact]
	public void TheShopsNextAndPrevTurnATabsPagesOfSix()
	{
		Load("MainMenu");
		Go("GoShop");
		Tap("GUI/Shop/Tabs/Upgrades");
		Tap("GUI/Shop/Tabs/UpgradesPage/Next");
		// The second page's first item: the seventh upgrade (there is no 102).
		Assert.Equal("Item 108", Text("GUI/Shop/Tabs/UpgradesPage"));
		Assert.False(GameObject.Find("GUI/Shop/Tabs/UpgradesPage/Next").renderer.enabled);
		Tap("GUI/Shop/Tabs/UpgradesPage/Prev");
		Assert.True(GameObject.Find("GUI/Shop/Tabs/UpgradesPage").GetComponent<ShopPageSlider>().IsFirstPage());
	}

	[Fact]
	public void ABucksPackCreditsItsBucksOnlyWhenTheBillingConfirmsIt()
	{
		Load("MainMenu");
		Go("GoShop");
		Go("GoHardCashShop");
		Tap("GUI/HardCashShop/BucksPage/Page/ShopItem(Clone)/Button");
		Tap("GUI/ConfirmWarn/Yes");
		Host.Run(5);
		// Tapping the pack and confirming only starts the purchase, so after five frames no hard
		// cash has come in. The confirmation message then credits 20.
		Assert.Equal(0, Data.PlayerHardCash);

		Shop.Instance.SendMessage("ConfirmPurchase", "0|1");
		Assert.Equal(20, Data.PlayerHardCash);
	}

	[Fact]
	public void TheFirstGuessOfTheDayPaysItsPrizeAndTheNextAsksItsPrice()
	{
		Load("MainMenu");
		Go("GoGuess_one");
		Tap("GUI/Guess_one/Guess2");
		Host.Run(90);
		Assert.Equal("Guess_two", State);
		// The first guess of the day is free and leads on to the reward state. The next guess,
		// with 300 cash, opens NotEnoughSoftCash with 700 as its first parameter.
		Assert.StartsWith("您获得", Text("GUI/Guess_two/Reward"));

		Go("GoMainMenu");
		Data.PlayerSoftCash = 300;
		Go("GoGuess_one");
		Tap("GUI/Guess_one/Guess3");
		Assert.Equal("NotEnoughSoftCash", Popup);
		Assert.Equal(700, (int)GUI3DPopupManager.Instance.CurrentPopup.Params[0]);
	}

	[Fact]
	public void TheFreeGuessOfTheDayRollsAtTheFirstGuessOdds()
	{
		Load("MainMenu");
		int firstPlaces = 0;
		for (int day = 0; day < 200; day++)
		{
			// A new day: the guess is free again.
			GuessManage.Instance.isFirst = true;
			Go("GoGuess_one");
			Tap("GUI/Guess_one/Guess2");
			if (GuessManage.Instance.ranking == 1)
			{
				firstPlaces++;
			}
			Go("GoMainMenu");
		}
		// 2 in 100 at the first guess's odds, 10 in 100 at a paid guess's.
		Assert.InRange(firstPlaces, 0, 9);
	}

	[Fact]
	public void TheFreeGiftsPayOutInTurnAndLeadToAPaidPackThatStaysUnpaid()
	{
		Load("MainMenu");
		Data.PlayerSoftCash = 100;
		// The first free gift is shown with cash at 100. It adds 150 skullies and 2 hard cash, the
		// second gift adds 400 more, and the chain then opens a paid pack.
		GiftManager.Instance.ShowGiftByID(GiftType.FreeA, false, 2);
		Tap("GUI/BuyItemGift9991_0/Yes");
		Assert.Equal(250, Data.PlayerSoftCash);
		Assert.Equal(2, Data.PlayerHardCash);
		Tap("GUI/BuyItemGift9992_0/Yes");
		Assert.Equal(650, Data.PlayerSoftCash);
		Assert.StartsWith("BuyItemGift9003_", Popup);
		Tap("GUI/" + Popup + "/Yes");
		// After the paid pack is accepted, item 9003 is still not owned and the hard cash reads
		// 12.
		Assert.False(Shop.Instance.HasPurchasedItem(9003));
		Assert.Equal(12, Data.PlayerHardCash);
	}

	[Fact]
	public void TheDailyOfferPanelSellsItsItemAtTheOfferPrice()
	{
		long end = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
		// An offer on board 4003 at 50 off, ending an hour from now, is set before the menu loads.
		MonoBehaviorSingletonCreate<SalesManager>.Instance.SetDailyOffer(new DailyOfferInfo("{\"itemId\":4003,\"discount\":50,\"endTime\":" + end + "}"));
		Load("MainMenu");
		Data.PlayerSoftCash = 2000;
		Tap("DailyOfferButton");
		Assert.Equal("DailyOffer", Popup);
		Tap("GUI/DailyOffer/Yes");
		Assert.True(Shop.Instance.HasPurchasedItem(4003));
		// The offer costs the whole 2000, and the board is owned and equipped at once.
		Assert.Equal(0, Data.PlayerSoftCash);
		Assert.Equal(4003, Shop.Instance.GetCurrentSnowboard().Id);
	}
}
