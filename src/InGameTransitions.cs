/*
 * Registers the panel graph for the in-game scene on the manager passed to LoadList, in a single
 * pass. It records which event moves one named panel to another, which events load a scene, and
 * which panels answer Back with a restore. Pairs such as Hud to LifeLost on GoLifeLost and
 * LifeLost to Hud on ShowHud show the three strings as source panel, target panel, then event. The
 * entries fall into groups: the Hud hub, end-of-run and retry screens, pause menus, the pre-game
 * level-selection chain, and customisation panels. Nothing is returned and all state lives in the
 * manager, so the calls made here and their one screen-size condition decide navigation.
 */
using UnityEngine;

public class InGameTransitions : GUI3DTransitionList
{
    public override void LoadList(GUI3DTransitionManager TransitionManager)
    {
       //Result Screen
       TransitionManager.AddTransitionClearCallStack("NoHud","ResultScreen","GoResult");
       TransitionManager.AddTransitionClearCallStack("NoHud","MobResultScreen","GoMobResult");
       TransitionManager.AddTransitionClearCallStack("NoHud","VersusResultScreen","GoVersusResult");
       TransitionManager.AddTransitionClearCallStack("NoHud","VersusTryAgain","GoVersusTryAgain");
       TransitionManager.AddTransitionClearCallStack("NoHud","MysteryBox","GoMysteryBox");
       TransitionManager.AddTransitionClearCallStack("NoHud","Resurrect","GoResurrect");
       TransitionManager.AddTransitionClearCallStack("NoHud","VersusMultiplayerSendMatch","GoVersusMultiplayerSendMatch");
       
       //live lost
       TransitionManager.AddTransitionClearCallStack("Hud","LifeLost","GoLifeLost");
       TransitionManager.AddTransitionClearCallStack("LifeLost","Hud","ShowHud");


       // Hud and NoHud form a pair: HideHud goes to NoHud through AddHideCurrent, while ShowHud
       // comes back through a plain AddTransition with all three trailing flags false.
       TransitionManager.AddHideCurrent("Hud", "NoHud", "HideHud");
       TransitionManager.AddTransition("NoHud", "Hud", "ShowHud", false, false, false);
        // The three pause menus are mode variants, and each is reached from Hud only. Each one has
        // its own Back restore registered near the end.
        TransitionManager.AddTransition("Hud", "InGameMenu", "GoInGameMenu", true);
        TransitionManager.AddTransition("Hud", "MobInGameMenu", "GoMobInGameMenu", true);
		TransitionManager.AddTransition("Hud", "VersusInGameMenu", "GoVersusInGameMenu", true);

        // VersusResultScreen and VersusResultScreen_Special both lead to the two level-selection
        // panels. From VersusResultScreen_Special, SelectLevelTarget is registered a second time
        // below under GoVersusResultScreen_Special, so two event names reach it.
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen","SelectLevel_Map","GoSelectLevel_Map");
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen","SelectLevelTarget","GoSelectLevelTarget");
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen","VersusResultScreen_Special","GoVersusResultScreen_Special");
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen_Special","SelectLevelTarget","GoSelectLevelTarget");
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen_Special","SelectLevel_Map","GoSelectLevel_Map");
        // SkillUpgrating1 is a separate panel from SkillUpgrating. Its Back moves on to
        // SelectLevel_Map, whereas SkillUpgrating, reached from Preferences_New, answers Back with
        // a restore.
        TransitionManager.AddTransition("VersusResultScreen","SkillUpgrating1","GoSkillUpgrating1", true, true);
        TransitionManager.AddTransition("SkillUpgrating1","Shop","GoShop");
        TransitionManager.AddTransition("SkillUpgrating1","SelectLevel_Map","Back");
        TransitionManager.AddTransition("SkillUpgrating","Shop","GoShop");
        
       TransitionManager.AddTransition("Hud", "SelectLevel_Map","GoSelectLevel_Map", true, true);
       

       // The pre-game chain runs SelectLevel_Map, SelectLevelTarget, Preferences_New, GameWait,
       // Hud. Every forward step uses GoNext except the last, which uses GoHud. Steps back are
       // registered under both the Back and GoBack event names.
       TransitionManager.AddTransition("SelectLevel_Map", "SelectLevelTarget","GoNext");
       TransitionManager.AddTransition("SelectLevelTarget", "SelectLevel_Map","Back");
       TransitionManager.AddTransition("SelectLevelTarget", "Shop","GoShop");
       TransitionManager.AddTransition("SelectLevelTarget", "Preferences_New","GoNext");
       TransitionManager.AddTransition("Preferences_New", "GameWait","GoNext");
       TransitionManager.AddTransition("GameWait", "Hud","GoHud");
       TransitionManager.AddTransition("ResultScreen", "TryAgain","ResultEnd", true, true);

       // GameWait loads the Versus scene on either LoadVersus or GoNext, while its GoHud stays
       // inside this scene.
       TransitionManager.AddLoadSceneTransition("GameWait", "LoadVersus", true, "Versus");
       TransitionManager.AddLoadSceneTransition("GameWait", "GoNext", true, "Versus");

       TransitionManager.AddTransition("SelectLevelTarget", "SelectLevel_Map","GoBack");
       TransitionManager.AddTransition("GameWait", "SelectLevelTarget","GoBack");
      
       // Resurrect can lead to VersusResultScreen here, and to ResultScreen, Hud or MysteryBox
       // further down, so each mode's end screen is reachable from it.
       TransitionManager.AddTransitionClearCallStack("Resurrect","VersusResultScreen","GoVersusResult");
      
       TransitionManager.AddTransitionClearCallStack("Hud", "ResultScreen","GoResult");
       TransitionManager.AddTransitionClearCallStack("Hud", "MobResultScreen","GoMobResult");
       
        TransitionManager.AddTransitionClearCallStack("Hud", "VersusResultScreen","GoVersusResult");
       TransitionManager.AddTransitionClearCallStack("Hud", "VersusTryAgain","GoVersusTryAgain");
       TransitionManager.AddTransitionClearCallStack("Hud", "VersusMultiplayerSendMatch","GoVersusMultiplayerSendMatch");
       TransitionManager.AddTransitionClearCallStack("Hud", "MysteryBox", "GoMysteryBox");
       TransitionManager.AddTransitionClearCallStack("Hud", "Resurrect", "GoResurrect");
       // IntroHud and TutorialHud sit beside Hud. Hud can go to either, IntroHud leads on to
       // TutorialHud or Hud, and TutorialHud returns to Hud, all clearing the call stack.
       // MobDescription instead uses a plain transition and answers Back with a restore.
       TransitionManager.AddTransitionClearCallStack("Hud","IntroHud","GoIntroHud");
       TransitionManager.AddTransition("Hud", "MobDescription","GoMobDescription");
       TransitionManager.AddTransitionClearCallStack("Hud","TutorialHud","GoTutorialHud");
       TransitionManager.AddTransitionClearCallStack("TutorialHud","Hud","GoHud");
       TransitionManager.AddTransitionClearCallStack("IntroHud","TutorialHud","GoTutorialHud");
        
     
		// The choice is made once, when LoadList runs. A square screen such as 1024 by 1024 wires
		// in MissionComplete_Blackberry, and any other shape, such as 1280 by 720, wires in
		// MissionComplete. Both branches register the same five moves, so only the panel name
		// differs, and only another LoadList call reads the screen size again.
		if(Screen.width == Screen.height)
		{
			TransitionManager.AddTransitionClearCallStack("ResultScreen", "MissionComplete_Blackberry","GoMissionComplete");
      		TransitionManager.AddTransitionClearCallStack("MissionMonthDay", "MissionComplete_Blackberry","GoMissionComplete");
            TransitionManager.AddTransition("MissionComplete_Blackberry", "LevelUp","GoLevelUp");
            TransitionManager.AddTransition("MissionComplete_Blackberry", "LevelUnlock","GoLevelUnlock");
            TransitionManager.AddHideCurrent("MissionComplete_Blackberry", "Incentives","GoNext");
		}
		else
		{		
	       TransitionManager.AddTransitionClearCallStack("ResultScreen", "MissionComplete","GoMissionComplete");
           TransitionManager.AddTransitionClearCallStack("MissionMonthDay", "MissionComplete","GoMissionComplete");
           TransitionManager.AddTransition("MissionComplete", "LevelUp","GoLevelUp");
           TransitionManager.AddTransition("MissionComplete", "LevelUnlock","GoLevelUnlock");
           TransitionManager.AddHideCurrent("MissionComplete", "Incentives","GoNext");
		
		}
		
        TransitionManager.AddTransitionClearCallStack("IntroHud","Hud","GoHud");



		// MysteryBox continues to ResultScreen on GoNext, and to TryAgain or Hud further down.
		TransitionManager.AddTransitionClearCallStack("MysteryBox","ResultScreen", "GoNext");
        
        TransitionManager.AddTransitionClearCallStack("VersusMultiplayerSendMatch","VersusTryAgain","GoVersusTryAgain");
        // Loader.GetMainMenuLevelName() is evaluated as each call is made, so every LoadMainMenu
        // entry receives the name it returned while LoadList ran.
        TransitionManager.AddLoadSceneTransition("VersusMultiplayerSendMatch", "LoadMainMenu", true, Loader.GetMainMenuLevelName());
        
       // ResultScreen reaches TryAgain both here on GoTryAgain, clearing the call stack, and on
       // ResultEnd through AddTransition with two true flags.
       TransitionManager.AddTransitionClearCallStack("ResultScreen", "TryAgain","GoTryAgain");
		
		
		TransitionManager.AddTransitionClearCallStack("MobResultScreen", "Hud","GoHud");
       TransitionManager.AddTransitionClearCallStack("MobResultScreen", "MobTryAgain","GoTryAgain");
       TransitionManager.AddLoadSceneTransition("MobResultScreen", "LoadMainMenu", true, Loader.GetMainMenuLevelName());
  
       // Back from SelectLevel_Map loads the main-menu scene, while SkillUpgrating1 uses the same
       // Back event name to move into SelectLevel_Map.
       TransitionManager.AddLoadSceneTransition("SelectLevel_Map", "Back", true, Loader.GetMainMenuLevelName());
		
        
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen_Special","Hud","GoHud");
	    TransitionManager.AddTransitionClearCallStack("VersusResultScreen_Special","SelectLevelTarget","GoVersusResultScreen_Special");
		
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen","Hud","GoHud");
        TransitionManager.AddTransitionClearCallStack("VersusResultScreen","VersusTryAgain","GoTryAgain");
		TransitionManager.AddTransitionClearCallStack("VersusResultScreen","VersusReward","GoVersusReward");    
		TransitionManager.AddLoadSceneTransition("VersusResultScreen", "LoadMainMenu", true, Loader.GetMainMenuLevelName());    
         
       // MissionMonthDay, LevelUnlock and LevelUp each go forward to TryAgain with the stack
       // cleared. LevelUnlock and LevelUp also answer Back with a restore.
       TransitionManager.AddTransitionClearCallStack("MissionMonthDay", "TryAgain","GoNext");
       
       	
       TransitionManager.AddTransitionClearCallStack("LevelUnlock", "TryAgain","GoNext");
       TransitionManager.AddRestoreTransition("LevelUnlock", "Back");
       
      
       TransitionManager.AddTransitionClearCallStack("LevelUp", "TryAgain","GoTryAgain");
       TransitionManager.AddRestoreTransition("LevelUp", "Back");

       // All three pause menus share MissionMonthDay, Preferences, Shop, a GoRestart to Hud and
       // LoadMainMenu. Only InGameMenu adds SelectLevel, HardCashShop, GoHud and a LoadInGame
       // reload, and only VersusInGameMenu adds SelectLevel_Map.
       TransitionManager.AddTransition ("InGameMenu", "MissionMonthDay", "GoMissionMonthDay");
       TransitionManager.AddTransition("InGameMenu", "Preferences","GoPreferences");
       TransitionManager.AddTransition("InGameMenu", "Shop","GoShop");
        // These two Shop entries start from the pre-game chain, not from InGameMenu.
        TransitionManager.AddTransition("GameWait", "Shop","GoShop");
        TransitionManager.AddTransition("SelectLevel_Map", "Shop","GoShop");
       TransitionManager.AddTransition("InGameMenu", "SelectLevel","GoSelectLevel");
       TransitionManager.AddTransition("InGameMenu", "HardCashShop","GoHardCashShop");
       TransitionManager.AddTransitionClearCallStack("InGameMenu", "Hud","GoRestart");
       TransitionManager.AddTransitionClearCallStack("InGameMenu", "Hud","GoHud");
       TransitionManager.AddLoadSceneTransition("InGameMenu", "LoadMainMenu", true, Loader.GetMainMenuLevelName());
       TransitionManager.AddLoadSceneTransition("InGameMenu", "LoadInGame", true, "InGame");
       TransitionManager.AddLoadSceneTransition("VersusPendingMatchesList", "LoadInGame", true, "InGame");
       

       TransitionManager.AddTransition("MobInGameMenu", "MissionMonthDay", "GoMissionMonthDay");
       TransitionManager.AddTransition("MobInGameMenu", "Preferences","GoPreferences");
       TransitionManager.AddTransition("MobInGameMenu", "Shop","GoShop");
       TransitionManager.AddTransitionClearCallStack("MobInGameMenu", "Hud","GoRestart");
       TransitionManager.AddLoadSceneTransition("MobInGameMenu", "LoadMainMenu", true, Loader.GetMainMenuLevelName());


       TransitionManager.AddTransition("VersusInGameMenu", "MissionMonthDay", "GoMissionMonthDay");
       TransitionManager.AddTransition("VersusInGameMenu", "SelectLevel_Map", "GoSelectLevel_Map");
       TransitionManager.AddTransition("VersusInGameMenu", "Preferences","GoPreferences");
       TransitionManager.AddTransition("VersusInGameMenu", "Shop","GoShop");
       TransitionManager.AddTransitionClearCallStack("VersusInGameMenu", "Hud","GoRestart");
       TransitionManager.AddLoadSceneTransition("VersusInGameMenu", "LoadMainMenu", true, Loader.GetMainMenuLevelName());


       // VersusReward, reached from VersusResultScreen, goes on to VersusPlayNext. From there
       // GoNext opens VersusSinglePlayer, which can return to Hud, reload InGame or open Shop.
       TransitionManager.AddTransitionClearCallStack("VersusReward", "VersusPlayNext","GoPlayNext");

       // These two moves start from the MysteryBox screen as well.
       TransitionManager.AddTransitionClearCallStack("MysteryBox", "TryAgain","GoTryAgain");
       TransitionManager.AddTransitionClearCallStack("MysteryBox", "Hud","GoHud");
       
       // The retry panels follow the same pattern as the pause menus. TryAgain has the full set,
       // including SelectLevel, HardCashShop and a LoadInGame reload, while MobTryAgain and
       // VersusTryAgain keep only MissionMonthDay, Hud, Preferences, Shop and LoadMainMenu.
       TransitionManager.AddTransition("TryAgain", "MissionMonthDay", "GoMissionMonthDay");
       TransitionManager.AddTransitionClearCallStack("TryAgain", "Hud","GoHud");
       TransitionManager.AddTransition("TryAgain", "Preferences","GoPreferences");
       TransitionManager.AddTransition("TryAgain", "Shop","GoShop");
       TransitionManager.AddTransition("TryAgain", "SelectLevel","GoSelectLevel");
       TransitionManager.AddTransition("TryAgain", "HardCashShop","GoHardCashShop");
       TransitionManager.AddLoadSceneTransition("TryAgain", "LoadMainMenu", true, Loader.GetMainMenuLevelName());
       TransitionManager.AddLoadSceneTransition("TryAgain", "LoadInGame", true, "InGame");
       
 
       
       
       TransitionManager.AddTransition("MobTryAgain", "MissionMonthDay", "GoMissionMonthDay");
       TransitionManager.AddTransitionClearCallStack("MobTryAgain", "Hud","GoHud");
       TransitionManager.AddTransition("MobTryAgain", "Preferences","GoPreferences");
       TransitionManager.AddTransition("MobTryAgain", "Shop","GoShop");
       TransitionManager.AddLoadSceneTransition("MobTryAgain", "LoadMainMenu", true, Loader.GetMainMenuLevelName());

       TransitionManager.AddTransition("VersusTryAgain", "MissionMonthDay", "GoMissionMonthDay");
       TransitionManager.AddTransitionClearCallStack("VersusTryAgain", "Hud","GoHud");
       TransitionManager.AddTransition("VersusTryAgain", "Preferences","GoPreferences");
       TransitionManager.AddTransition("VersusTryAgain", "Shop","GoShop");
       TransitionManager.AddLoadSceneTransition("VersusTryAgain", "LoadMainMenu", true, Loader.GetMainMenuLevelName());

       TransitionManager.AddTransition("VersusPlayNext", "MissionMonthDay", "GoMissionMonthDay");
       TransitionManager.AddTransition("VersusPlayNext", "VersusSinglePlayer","GoNext");
       TransitionManager.AddTransition("VersusPlayNext", "Preferences","GoPreferences");
       TransitionManager.AddTransition("VersusPlayNext", "Shop","GoShop");
       TransitionManager.AddLoadSceneTransition("VersusPlayNext", "LoadMainMenu", true, Loader.GetMainMenuLevelName());

       TransitionManager.AddTransition("VersusSinglePlayer", "Hud","GoHud");
       TransitionManager.AddLoadSceneTransition("VersusSinglePlayer", "LoadInGame", true, "InGame");
       TransitionManager.AddTransition("VersusSinglePlayer", "Shop","GoShop");
      
       TransitionManager.AddTransitionClearCallStack("ResultScreen", "MissionMonthDay","GoMissionMonthDay");
       TransitionManager.AddTransitionClearCallStack("Resurrect","ResultScreen","GoResult");
	   TransitionManager.AddTransitionClearCallStack("Resurrect","Hud","GoHud");
	   TransitionManager.AddTransitionClearCallStack("Resurrect", "MysteryBox","GoMysteryBox");
	   // Resurrect's two shop exits are plain transitions, while its other exits clear the call
	   // stack.
	   TransitionManager.AddTransition("Resurrect","HardCashShop","GoHardCashShop");
	   TransitionManager.AddTransition("Resurrect","Shop","GoShop");

		// Incentives is entered through AddHideCurrent on GoNext from LevelUp, from ResultScreen
		// and from whichever MissionComplete panel was chosen above. Its own GoNext goes on to
		// TryAgain with the stack cleared.
		TransitionManager.AddHideCurrent("LevelUp", "Incentives","GoNext");
        TransitionManager.AddHideCurrent("ResultScreen", "Incentives","GoNext");
	
		TransitionManager.AddTransitionClearCallStack("Incentives","TryAgain","GoNext");
        TransitionManager.AddTransition("Incentives","Shop","GoShop");
	   TransitionManager.AddTransition("Incentives","VersusPendingMatchesList","GoVersusPendingMatchesList");    
	   TransitionManager.AddTransition("Incentives","VersusSinglePlayer","GoVersusSinglePlayer");
	
	
	   // Shop can return to Hud, reload InGame or open HardCashShop, and it answers Back with a
	   // restore.
	   TransitionManager.AddTransitionClearCallStack("Shop","Hud","GoHud");
       TransitionManager.AddLoadSceneTransition("Shop", "LoadInGame", true, "InGame");
       TransitionManager.AddTransition("Shop","HardCashShop","GoHardCashShop");


	   // Preferences opens one panel per item category, and each of the eight answers Back with a
	   // restore below. All but SelectSnowball, SelectSnowmobile and SelectJetpack can also open
	   // HardCashShop.
	   TransitionManager.AddTransition("Preferences","SelectCharacter","GoSelectCharacter");
	   TransitionManager.AddTransition("Preferences","SelectHat","GoSelectHat");
	   TransitionManager.AddTransition("Preferences","SelectScarf","GoSelectScarf");
	   TransitionManager.AddTransition("Preferences","SelectSnowboard","GoSelectSnowboard");
	   TransitionManager.AddTransition("Preferences","SelectSnowball","GoSelectSnowball");
	   TransitionManager.AddTransition("Preferences","SelectSnowmobile","GoSelectSnowmobile");
	   TransitionManager.AddTransition("Preferences","SelectJetpack","GoSelectJetpack");
	   TransitionManager.AddTransition("Preferences","SelectBoosts","GoNext");

       TransitionManager.AddTransitionClearCallStack("SelectLevel","Hud","GoHud");
       TransitionManager.AddLoadSceneTransition("SelectLevel", "LoadInGame", true, "InGame");
       
       TransitionManager.AddTransition("SelectCharacter","HardCashShop","GoHardCashShop");
	   TransitionManager.AddTransition("SelectHat","HardCashShop","GoHardCashShop");
	   TransitionManager.AddTransition("SelectScarf","HardCashShop","GoHardCashShop");
	   TransitionManager.AddTransition("SelectSnowboard","HardCashShop","GoHardCashShop");
       TransitionManager.AddTransition("SelectBoosts","HardCashShop","GoHardCashShop");
       TransitionManager.AddTransition("SelectLevel","HardCashShop","GoHardCashShop");
       // SelectBoosts continues to SelectLevel on GoNext, and SelectLevel enters play on GoHud or
       // by reloading InGame.
       TransitionManager.AddTransition("SelectBoosts","SelectLevel","GoNext");

	   TransitionManager.AddTransition("Preferences_New","SkillUpgrating","GoSkillUpgrating");
	   TransitionManager.AddTransition("Preferences_New","SelectItem","GoSelectItem");
	   TransitionManager.AddTransition("SelectItem","Shop","GoShop");
	   TransitionManager.AddTransition("Preferences_New","Shop","GoShop");


	   // Back on each of these panels is a restore entry rather than a move to a named panel. This
	   // suits panels such as Shop and HardCashShop that are opened from many places.
	   TransitionManager.AddRestoreTransition("SkillUpgrating","Back");
	   TransitionManager.AddRestoreTransition("SelectItem","Back");
	   TransitionManager.AddRestoreTransition("MobDescription","Back");
	   TransitionManager.AddRestoreTransition("InGameMenu","Back");
	   TransitionManager.AddRestoreTransition("MobInGameMenu","Back");
	   
	   TransitionManager.AddRestoreTransition("VersusInGameMenu","Back");
	   TransitionManager.AddRestoreTransition("VersusSinglePlayer","Back");
	   TransitionManager.AddRestoreTransition("Preferences","Back");
	   TransitionManager.AddRestoreTransition("Shop","Back");
	   TransitionManager.AddRestoreTransition("SelectCharacter","Back");
	   TransitionManager.AddRestoreTransition("SelectHat","Back");
	   TransitionManager.AddRestoreTransition("SelectScarf","Back");
	   TransitionManager.AddRestoreTransition("SelectSnowboard","Back");
	   TransitionManager.AddRestoreTransition("SelectSnowmobile","Back");
	   TransitionManager.AddRestoreTransition("SelectJetpack","Back");
	   TransitionManager.AddRestoreTransition("SelectSnowball","Back");
	   TransitionManager.AddRestoreTransition("Preferences_New","Back");
	   TransitionManager.AddRestoreTransition("SelectLevel","Back");
       TransitionManager.AddRestoreTransition("SelectBoosts", "Back");
       TransitionManager.AddRestoreTransition("HardCashShop", "Back");
       
       TransitionManager.AddRestoreTransition("VersusPendingMatchesList", "Back");
       
       // GameWait has three ways back: a Back restore, GoBack to SelectLevelTarget, and
       // GoBuyStrength to SelectLevel_Map.
       TransitionManager.AddRestoreTransition("GameWait", "Back");
       TransitionManager.AddTransition("GameWait", "SelectLevel_Map", "GoBuyStrength");
        // ResultScreen reaches LevelUp directly as well as through the MissionComplete panel.
        TransitionManager.AddTransition("ResultScreen", "LevelUp","GoLevelUp");
    }
}
