/*
 * Shows one single-player versus stage at a time: its number, ghost opponents, requirement text,
 * weather and vehicle icons, and either an active or a disabled race button. OnEnable starts at
 * the player's saved stage, and the next and previous buttons walk the singlePlayerVersus array,
 * redrawing through UpdateVersus. Racing either restarts the running versus game in place or loads
 * the game scene. The disabled button opens a requirements popup whose Yes result sends the player
 * to play or to the shop.
 */
using UnityEngine;

public class VersusSinglePlayerGUI : MonoBehaviour 
{
    public GUI3D gui3d;
    public GUI3DObject[] ghosts1;
    public GUI3DObject[] ghosts2;
    public GUI3DObject[] ghosts3;
    
    public GameObject weather;
    public GUI3DObject weatherIcon;
    
    public GameObject vehicle;
    public GUI3DObject vehicleIcon;
    
    public GUI3DText stageText;
    public GUI3DText requirementsText;
    
    public GUI3DButton nextStageButton;
    public GUI3DButton prevStageButton;
    public GUI3DButton raceButton;
    public GUI3DButton raceDisabledButton;

    /// <summary>
    /// The stage currently shown; always allVersus[versusIndex] after OnEnable or a stage button.
    /// </summary>
    private VersusSinglePlayerData versusData;
    private VersusSinglePlayerData[] allVersus;
    private int versusIndex;
    
    /// <summary>
    /// Green tint for met requirements; the invalid colour below is red.
    /// </summary>
    public Color requirementsValidColor = new Color32(69, 255, 10, 255);
    public Color requirementsInvalidColor = new Color32(255, 0, 0, 255);
    
    public void Awake()
    {
        nextStageButton.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnNextStage);
        prevStageButton.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnPrevStage);
        raceButton.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnRaceClick);
        raceDisabledButton.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnRaceDisabledClick);
    }
    
    public void OnEnable()
    {
        if (gui3d && gui3d.IsShowing) // force initial data on enable
        {
            allVersus = MonoBehaviorSingleton<VersusListManager>.Instance.singlePlayerVersus;
            
            // The saved stage is clamped into the array, so a saved stage of 7 with 5 entries
            // shows index 4. The array must hold at least one entry.
            versusIndex = PlayerAccount.GameData.VersusSinglePlayerStage;
            versusIndex = Mathf.Clamp(versusIndex, 0, allVersus.Length - 1);
            versusData = allVersus[versusIndex];
            
            UpdateVersus();
            
            // Gamepad focus moves to the race button only when it is shown, that is, when the
            // stage can be raced.
            if (raceButton.IsVisible())
                MonoBehaviorSingletonGUI3D<GUI3DPadController>.Instance.ForceSelect(raceButton);
            
        }
    }
    
    /// <summary>
    /// Redraws everything for versusData. All three ghost groups are hidden first, then the group
    /// sized for the ghost count is shown: 1 ghost uses ghosts1, 2 use ghosts2, 3 or more use
    /// ghosts3, and 0 leaves all hidden.
    /// </summary>
    private void UpdateVersus()
    {
        stageText.Text = "STAGE " + versusData.stageNumber;
        
        // hide all
        HideGhosts(ghosts1);
        HideGhosts(ghosts2);
        HideGhosts(ghosts3);
        
        // ghosts
        if (versusData.ghosts.Length == 1)
            ShowGhosts(ghosts1);
        else if (versusData.ghosts.Length == 2)
            ShowGhosts(ghosts2);
        else if (versusData.ghosts.Length >= 3)
            ShowGhosts(ghosts3);
        
        // requirements
        requirementsText.Text = versusData.GetRequirementDescription();
        if (versusData.ValidateRequirements())
            requirementsText.Color = requirementsValidColor;
        else requirementsText.Color = requirementsInvalidColor;
        requirementsText.RefreshText();
        
        // The race button needs both met requirements and an unlocked stage. Otherwise the
        // disabled button, which opens the requirements popup, takes its place.
        if(versusData.ValidateRequirements() && versusData.ValidateStageAvailable())
        {
            raceButton.SetVisible(true);
            raceDisabledButton.SetVisible(false);    
        }
        else 
        {
            raceButton.SetVisible(false);
            raceDisabledButton.SetVisible(true);
        }
        
        // weather icon
        weatherIcon.ObjectSize = Vector2.zero;
        // A weather value without a case here keeps whichever icon the previous stage set; the
        // vehicle switch below behaves the same way.
        switch(versusData.track.weather)
        {
            case WeatherType.None: 
                weatherIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Sun));
                break;
            case WeatherType.Blizzard: 
                weatherIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Blizzard));
                break;
            case WeatherType.Lightning: 
                weatherIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Lightning));
                break;
            case WeatherType.Meteor: 
                weatherIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Meteor));
                break;
        }
        
        // vehicle icon
        vehicleIcon.ObjectSize = Vector2.zero;
        switch(versusData.track.vehicle)
        {
            case VehicleType.None: 
                vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Slalom));
                break;
            case VehicleType.Jetpack: 
                vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Jetpack));
                break;
            case VehicleType.Snowball: 
                vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Snowball));
                break;
            case VehicleType.Snowmobile: 
                vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Snowmobile));
                break;
            case VehicleType.Bird: 
                vehicleIcon.RefreshMaterial("Mission_Icons", MissionIconFactory.GetSkinId(MissionIconType.Bird));
                break;
        }
        
        // With 5 stages at index 4, next is disabled; at index 0, previous is disabled.
        nextStageButton.SetEnable(versusIndex + 1 < allVersus.Length);
        prevStageButton.SetEnable(versusIndex > 0);
    }

    /// <summary>
    /// Applies the same clamp as OnEnable without needing an instance;
    /// VersusSinglePlayerAvailablePopup reads the current stage through it.
    /// </summary>
    public static VersusSinglePlayerData NextVersusSinglePlayer()
    {
        VersusSinglePlayerData[] allVersus = MonoBehaviorSingleton<VersusListManager>.Instance.singlePlayerVersus;
        
        int versusIndex = PlayerAccount.GameData.VersusSinglePlayerStage;
        versusIndex = Mathf.Clamp(versusIndex, 0, allVersus.Length - 1);
        
        return allVersus[versusIndex];
    }

    private void HideGhosts(GUI3DObject[] images)
    {
        for (int i=0; i<images.Length; i++)
        {
            images[i].SetVisible(false);
        }
    }
    
    /// <summary>
    /// Fills up to three slots, limited by both the ghost count and the slot count; ghosts beyond
    /// the available slots are not drawn.
    /// </summary>
    private void ShowGhosts(GUI3DObject[] images)
    {
        if (versusData.ghosts.Length > 0 && images.Length > 0)
            UpdateGhost(images[0], versusData.ghosts[0]);
        if (versusData.ghosts.Length > 1 && images.Length > 1)
            UpdateGhost(images[1], versusData.ghosts[1]);
        if (versusData.ghosts.Length > 2 && images.Length > 2)
            UpdateGhost(images[2], versusData.ghosts[2]);
    }
    
    /// <summary>
    /// A null ghost hides its slot. If the shop has no item for the character id, or the item's
    /// picture has no skin, the slot stays visible with its previous material.
    /// </summary>
    private void UpdateGhost(GUI3DObject image, GhostAvatarDescription ghost)
    {
        if (ghost != null)
        {
            image.SetVisible(true);
            image.ObjectSize = Vector2.zero;
            ItemInfo item = Shop.Instance.GetItem(ghost.characterId);
            if (item != null)
            {
                GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(item.PictureGroup, item.PictureName);
                if (skin != null)
                {
                    image.RefreshMaterial((GUI3DSkinType)skin.id);
                }
            }
        }
        else
        {
            image.SetVisible(false);
        }
    }
    
    /// <summary>
    /// The bounds check mirrors the button's enable state, so a click at the last stage does
    /// nothing.
    /// </summary>
    private void OnNextStage(GUI3DOnClickEvent evt)
    {
        if (versusIndex + 1 < allVersus.Length)
        {
            versusIndex ++;
            versusData = allVersus[versusIndex];
            UpdateVersus();
        }
    }
    
    private void OnPrevStage(GUI3DOnClickEvent evt)
    {
        if (versusIndex > 0)
        {
            versusIndex --;
            versusData = allVersus[versusIndex];
            UpdateVersus();
        }
    }
    
    /// <summary>
    /// Inside a running single-player versus game, the stage switches in place: the HUD returns,
    /// the camera fades to white, and OnFadeOutCompleteReset unpauses and resets the game before
    /// fading back in. Anywhere else the game scene is loaded.
    /// </summary>
    private void OnRaceClick(GUI3DOnClickEvent evt)
    {
        // should already be checked in the update
        if (versusData.ValidateRequirements() && versusData.ValidateStageAvailable())
        {
            if (SceneUtils.IsCurrentSceneInGame() && MonoBehaviorSingleton<GameModeManager>.IsAvailable() 
                && GameModeManager.GetMode() == GameMode.VersusSinglePlayer)
            {
                LevelStartPreferences.SelectVersusSinglerPlayer(versusData);
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoHud", false);
                CameraFade.Instance.alphaColor = Color.white;
                CameraFade.Instance.FadeOut(0.3f, OnFadeOutCompleteReset);
            }
            else
            {
                LevelStartPreferences.SelectVersusSinglerPlayer(versusData);
                if (MonoBehaviorSingleton<MainMenuMusicMgr>.IsAvailable()) MonoBehaviorSingleton<MainMenuMusicMgr>.Instance.FadeOut(0.35f);
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadInGame", false);
            }
        }
    }
    
    /// <summary>
    /// Passes the shown stage as popup parameter 0, which the requirements popup reads to choose
    /// its message.
    /// </summary>
    private void OnRaceDisabledClick(GUI3DOnClickEvent evt)
    {
        GUI3DPopupManager.Instance.ShowPopup("VersusSinglePlayerRequirements", 
                                             new GUI3DPopupManager.OnCloseCallback(OnValidRequirementsPopupClose),
                                             new object[] { versusData });
    }
    
    /// <summary>
    /// Acts only on Yes for an unlocked stage whose requirements are still unmet. A player-level
    /// requirement loads a normal game at the stored location and difficulty, and sets the tutorial
    /// flag when no games have been played. Any other requirement opens the shop and, after the
    /// transition, the Upgrades tab at the required item.
    /// </summary>
    private void OnValidRequirementsPopupClose(GUI3DPopupManager.PopupResult result)
    {
        if (versusData != null && result == GUI3DPopupManager.PopupResult.Yes && versusData.ValidateStageAvailable() &&  !versusData.ValidateRequirements()) 
        {
            if (versusData.requirements.requirement == VersusRequirementType.PlayerLevel)
            {
                LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, LevelStartPreferences.Difficulty);
                
                if (ConfigParams.Instance.PlaysCount == 0)
                {
                    LevelStartPreferences.SetStartTutorialFlag();
                }
                
                if (MonoBehaviorSingleton<MainMenuMusicMgr>.IsAvailable()) MonoBehaviorSingleton<MainMenuMusicMgr>.Instance.FadeOut(0.35f);
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadInGame", false);
            }
            else
            {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", 
                    new GUI3DTransitionManager.OnTransitionExecEnd(OnTransitionEndSwitchToShopItem), false);
            }
        } 
    }
    
    private void OnFadeOutCompleteReset()
    {
        MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
        MonoBehaviorSingleton<GameLogic>.Instance.Reset();
        
        CameraFade.Instance.FadeIn(0.3f);
    }
        
    /// <summary>
    /// Runs when the shop transition ends; the tab switch needs both a successful transition and an
    /// existing ShopGUI instance.
    /// </summary>
    private void OnTransitionEndSwitchToShopItem(bool res)
    {
        if (res && MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
        {
            ItemInfo item = versusData.GetItemInfoForRequirement();
            if (item != null)
                MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, item.Id);
        }
    }
}
