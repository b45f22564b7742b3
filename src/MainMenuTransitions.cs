/*
 * Registers the menu's navigation graph with the GUI3D transition manager. AddTransition links a
 * source state to a target state under an event name. AddLoadSceneTransition makes an event in a
 * state load a scene (InGame, Credits or Versus), and AddRestoreTransition gives a state a Back
 * event. One event name can lead to different targets depending on the current state, as with
 * GoNext and GoShop. The main menu state is named by Loader.GetMainMenuLevelName(), and Update
 * adds a debug key.
 */
using UnityEngine;

public class MainMenuTransitions : GUI3DTransitionList
{
	public override void LoadList(GUI3DTransitionManager TransitionManager)
	{
        Debug.Log("加载关系MainMenu");
		// Start reaches Incentives by GoMainMenu, or reaches LoginSocial by GoLoginSocial.
		// LoginSocial and Incentives then move on with GoMainMenu, and Incentives ends at the main
		// menu.
		TransitionManager.AddTransition("Start", "Incentives", "GoMainMenu", true, true, false);
		TransitionManager.AddTransition("Start", "LoginSocial", "GoLoginSocial", true, true, false);
		TransitionManager.AddTransition("LoginSocial", "Incentives", "GoMainMenu", true, true, false);
		TransitionManager.AddTransition("Incentives", Loader.GetMainMenuLevelName(), "GoMainMenu", true, true, false);
		// Settings, Preferences and Preferences_New take the two trailing true flags like the
		// entry transitions above. The other main menu targets use the shorter overload.
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Settings", "GoSettings", true, true);
        TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Gift", "GoGift");
        // Guess_one, Guess_two and Guess_three form a chain. Guess_two and Guess_three return to
        // the main menu with GoMainMenu, and only Guess_one gets a Back restore.
        TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Guess_one", "GoGuess_one");
        TransitionManager.AddTransition("Guess_one", "Guess_two", "GoGuess_two");
        TransitionManager.AddTransition("Guess_two", "Guess_three", "GoGuess_three");
		TransitionManager.AddTransition("Guess_three", Loader.GetMainMenuLevelName(), "GoMainMenu");
		TransitionManager.AddTransition("Guess_two", Loader.GetMainMenuLevelName(), "GoMainMenu");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Preferences", "GoPreferences", true, true);
        TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Preferences_New", "GoPreferences_New", true, true);
        TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "SelectLevel_Map", "GoSelectLevel_Map");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "AchievementSystem_New", "GoAchievementSystem_New");
       TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "MissionSystem_New", "GoMissionSystem_New");
        // GoShop is registered from many states so the shop can open mid-flow. Shop itself offers
        // HardCashShop and LoadInGame.
        TransitionManager.AddTransition("MissionSystem_New", "Shop", "GoShop");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Shop", "GoShop");
        TransitionManager.AddTransition("SelectLevel_Map", "Shop", "GoShop");
         TransitionManager.AddTransition("SelectLevelTarget", "Shop", "GoShop");
         TransitionManager.AddTransition("Preferences_New", "Shop", "GoShop");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "MissionStatus", "GoMissionStatus");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Versus", "GoVersus");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "CheatConsole", "GoCheatConsole");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Leaderboard", "GoLeaderboard");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "VersusPendingMatchesList", "GoVersusPendingMatchesList");
		TransitionManager.AddTransition("Settings", "Credits", "GoCredits");
		TransitionManager.AddTransition("Settings", "CheatConsole", "GoCheatConsole");
		// From the main menu, LoadInGame loads InGame and LoadCredits loads Credits. Settings,
		// Mob, Versus, VersusPendingMatchesList, SelectLevel, Preferences_New and Shop also load
		// InGame through LoadInGame.
		TransitionManager.AddLoadSceneTransition(Loader.GetMainMenuLevelName(), "LoadInGame", true, "InGame", true, true);
		TransitionManager.AddLoadSceneTransition(Loader.GetMainMenuLevelName(), "LoadCredits", true, "Credits", true, true);
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "MoreGames", "GoMoreGames");
		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "Mob", "GoMob");
		TransitionManager.AddLoadSceneTransition("Settings", "LoadInGame", true, "InGame", true, true);
		TransitionManager.AddLoadSceneTransition("Mob", "LoadInGame", true, "InGame", true, true);
		TransitionManager.AddLoadSceneTransition("Versus", "LoadInGame", true, "InGame", true, true);
		// Versus branches to friend selection, the pending matches list and Shop.
		TransitionManager.AddTransition("Versus", "VersusSelectFriend", "GoVersusSelectFriend");
		TransitionManager.AddTransition("Versus", "VersusPendingMatchesList", "GoVersusPendingMatchesList");
		TransitionManager.AddTransition("Versus", "Shop", "GoShop");
		TransitionManager.AddTransition("GameWait", "Shop", "GoShop");
		TransitionManager.AddLoadSceneTransition("VersusPendingMatchesList", "LoadInGame", true, "InGame", true, true);
		TransitionManager.AddLoadSceneTransition("SelectLevel", "LoadInGame", true, "InGame", true, true);

		TransitionManager.AddLoadSceneTransition("Preferences_New", "LoadInGame", true, "InGame", true, true);
		// SelectLevel reaches InGame through either LoadInGame or GoNext.
		TransitionManager.AddLoadSceneTransition("SelectLevel", "GoNext", true, "InGame", true, true);

		// Preferences branches to one selection screen per item type. Its GoNext leads to
		// SelectBoosts, whose GoNext leads to SelectLevel.
		TransitionManager.AddTransition("Preferences", "SelectCharacter", "GoSelectCharacter");
		TransitionManager.AddTransition("Preferences", "SelectHat", "GoSelectHat");
		TransitionManager.AddTransition("Preferences", "SelectScarf", "GoSelectScarf");
		TransitionManager.AddTransition("Preferences", "SelectSnowboard", "GoSelectSnowboard");
		TransitionManager.AddTransition("Preferences", "SelectSnowmobile", "GoSelectSnowmobile");
		TransitionManager.AddTransition("Preferences", "SelectSnowball", "GoSelectSnowball");
		TransitionManager.AddTransition("Preferences", "SelectJetpack", "GoSelectJetpack");
		TransitionManager.AddTransition("Preferences", "SelectBoosts", "GoNext");

		TransitionManager.AddTransition("Preferences_New", "SelectItem", "GoSelectItem");
		TransitionManager.AddTransition("Preferences_New", "SkillUpgrating", "GoSkillUpgrating");

		TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "SkillUpgrating", "GoSkillUpgrating");
        // GoLogin from the main menu leads to LogIn_New; MainMenuQuit fires this event on a new
        // day and on F9.
        TransitionManager.AddTransition(Loader.GetMainMenuLevelName(), "LogIn_New", "GoLogin");

        // SelectLevel_Map, SelectLevelTarget, Preferences_New and GameWait are chained by GoNext,
        // and GoNext in GameWait loads the Versus scene.
        TransitionManager.AddTransition("SelectLevel_Map", "SelectLevelTarget", "GoNext");
         TransitionManager.AddTransition("SelectLevelTarget", "Preferences_New", "GoNext");
         TransitionManager.AddTransition("Preferences_New", "GameWait", "GoNext");
		 TransitionManager.AddLoadSceneTransition("GameWait", "GoNext", true, "Versus", true, true);
		TransitionManager.AddTransition("SkillUpgrating", "Shop", "GoShop");
        TransitionManager.AddTransition("SelectItem", "Shop", "GoShop");
        TransitionManager.AddTransition("SelectCharacter", "Shop", "GoShop");
        TransitionManager.AddTransition("Shop", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddLoadSceneTransition("Shop", "LoadInGame", true, "InGame", true, true);
		TransitionManager.AddTransition("Guess_one", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition("SelectCharacter", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition("SelectHat", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition("SelectScarf", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition("SelectSnowboard", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition("SelectBoosts", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition("SelectLevel", "HardCashShop", "GoHardCashShop");
		TransitionManager.AddTransition("SelectBoosts", "SelectLevel", "GoNext");
		// Uses the literal state name MainMenu, which joins the other main menu entries only when
		// Loader.GetMainMenuLevelName() returns the same string.
		TransitionManager.AddTransition("MissionStatus", "MainMenu", "GoNext");
		// One Back restore per listed state. The main menu, Start, LoginSocial, Incentives,
		// Guess_two and Guess_three have none here.
		TransitionManager.AddRestoreTransition("MoreGames", "Back");
		TransitionManager.AddRestoreTransition("Settings", "Back");
        TransitionManager.AddRestoreTransition("Gift", "Back");
		TransitionManager.AddRestoreTransition("Guess_one", "Back");
		TransitionManager.AddRestoreTransition("Preferences", "Back");
        TransitionManager.AddRestoreTransition("Preferences_New", "Back");
        TransitionManager.AddRestoreTransition("SkillUpgrating", "Back");
        TransitionManager.AddRestoreTransition("SelectLevel_Map", "Back");
        TransitionManager.AddRestoreTransition("SelectLevelTarget", "Back");
		TransitionManager.AddRestoreTransition("GameWait", "Back");
        TransitionManager.AddRestoreTransition("SelectItem", "Back");

        TransitionManager.AddRestoreTransition("MissionSystem_New", "Back");
		TransitionManager.AddRestoreTransition("AchievementSystem_New", "Back");
		TransitionManager.AddRestoreTransition("Shop", "Back");
		TransitionManager.AddRestoreTransition("HardCashShop", "Back");
		TransitionManager.AddRestoreTransition("SelectCharacter", "Back");
		TransitionManager.AddRestoreTransition("SelectHat", "Back");
		TransitionManager.AddRestoreTransition("SelectScarf", "Back");
		TransitionManager.AddRestoreTransition("SelectSnowboard", "Back");
		TransitionManager.AddRestoreTransition("SelectJetpack", "Back");
		TransitionManager.AddRestoreTransition("SelectSnowmobile", "Back");
		TransitionManager.AddRestoreTransition("SelectSnowball", "Back");
		TransitionManager.AddRestoreTransition("SelectBoosts", "Back");
		TransitionManager.AddRestoreTransition("SelectLevel", "Back");
		TransitionManager.AddRestoreTransition("Mob", "Back");
		TransitionManager.AddRestoreTransition("MissionStatus", "Back");
		TransitionManager.AddRestoreTransition("LogIn_New", "Back");
		TransitionManager.AddRestoreTransition("CheatConsole", "Back");
		TransitionManager.AddRestoreTransition("Leaderboard", "Back");
		TransitionManager.AddRestoreTransition("Credits", "Back");
		TransitionManager.AddRestoreTransition("Versus", "Back");
		TransitionManager.AddRestoreTransition("Versus_NoSocial", "Back");
		TransitionManager.AddRestoreTransition("VersusSelectFriend", "Back");
		TransitionManager.AddRestoreTransition("VersusPendingMatchesList", "Back");

        // GoBuyStrength sends GameWait back to SelectLevel_Map.
        TransitionManager.AddTransition("GameWait", "SelectLevel_Map", "GoBuyStrength");

	    // Uses the same literal MainMenu name as the MissionStatus entry above.
	    TransitionManager.AddTransition("MainMenu", "MyLevel", "GoMyLevel");

	    TransitionManager.AddRestoreTransition("MyLevel", "Back");

	    // MyLevel loads the Versus scene on GoLevelversus, the same scene that GameWait's GoNext
	    // loads.
	    TransitionManager.AddLoadSceneTransition("MyLevel", "GoLevelversus",true, "Versus", true, true);

	}

	void Update()
	{
		// L is a debug key that logs the reference counts of volatile textures.
		if (Input.GetKeyDown(KeyCode.L))
		{
			GUI3DGlobalParameters.Instance.LogVolatileTexturesRefCount();
		}
	}
}
