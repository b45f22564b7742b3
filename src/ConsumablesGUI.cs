/*
 * Shows the consumables panel: life and clover icons that switch between full and empty skins, and
 * shield and safety-spring counts. Awake resolves all skin types from the "Hud" group. Start binds
 * to the avatar's inventory and draws once. Update then hides the panel when the game mode stops
 * showing consumables, and otherwise refreshes every thirtieth frame. Without an inventory found
 * in Start, Update does nothing at all.
 */
using System;
using UnityEngine;

public class ConsumablesGUI : MonoBehaviour
{
    const string skinGroup = "Hud"; 

    const string skinLife = "Life_Icon";
    const string skinEmptyLife = "Empty_Life_Icon";

    const string skinShield = "Shield_Icon";
    const string skinEmptyShield = "Empty_Shield_Icon";

    const string skinClover = "Clover_Icon";
    const string skinEmptyClover = "Empty_Clover_Icon";

    const string skinSafetySpring = "SafetySpring_Icon";
    const string skinEmptySafetySpring = "Empty_SafetySpring_Icon";


    public GUI3DTransition ConsumablesTransition;
    public GUI3DObject ExtraLife;
    public GUI3DObject Shields;
    public GUI3DText ShieldsText;
    public GUI3DObject Clovers;
    public GUI3DObject SafetySpring;
    public GUI3DText SafetySpringText;
    
    private GUI3DSkinType skinLifeType;
    private GUI3DSkinType skinEmptyLifeType;
    private GUI3DSkinType skinShieldType;
    private GUI3DSkinType skinEmptyShieldType;
    private GUI3DSkinType skinCloverType;
    private GUI3DSkinType skinEmptyCloverType;
    private GUI3DSkinType skinSafetySpringType;
    private GUI3DSkinType skinEmptySafetySpringType;

    private PlayerAvatar player;
    private AvatarInventory playerInventory;

    /// <summary>
    /// These start true, so a first check that finds no lives or no usable clover switches to the
    /// empty icon, while a positive first result changes no material.
    /// </summary>
    bool lastLives = true;
    bool lastClover = true;
    bool lastSafetySpring = true;

    public void Awake()
    {
        skinLifeType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinLife);
        skinEmptyLifeType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinEmptyLife);
        
        skinShieldType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinShield);
        skinEmptyShieldType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinEmptyShield);
        
        skinCloverType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinClover);
        skinEmptyCloverType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinEmptyClover);
        
        skinSafetySpringType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinSafetySpring);
        skinEmptySafetySpringType=GUI3DGlobalParameters.Instance.GetSkinType(skinGroup,skinEmptySafetySpring);
    }

    public void Start()
    {
        // player and playerInventory stay null when no character is available, which disables
        // every later update.
        if (CharHelper.Available)
        {
            player = CharHelper.GetAvatar();
            playerInventory = player.inventory;
        }

        if (playerInventory)
        {
            UpdateLives();
            UpdateShields();
            UpdateClover();
            UpdateSafetySpring();
        }

        if (GameModeManager.ShowConsumables())
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Update()
    {
        if (!playerInventory)
        {
            // Player instance is not found, can't update life counters
            return;
        }

        if (!GameModeManager.ShowConsumables())
        {
            Hide();
            return;
        }

        // performance
        if (Time.frameCount%30==0)
        {
            UpdateLives();
            UpdateShields();
            UpdateClover();
            UpdateSafetySpring();
        }
    }
    void UpdateLives()
    {
        // Only whether any life remains matters; the material is swapped just when that answer
        // flips.
        bool newLives = playerInventory.GetLives() > 0;

        if (newLives != lastLives)
        {
            lastLives = newLives;

            if (newLives)
            {
                ExtraLife.RefreshMaterial(skinLifeType);
            }
            else
            {
                ExtraLife.RefreshMaterial(skinEmptyLifeType);
            }
        }

    }

    void UpdateShields()
    {

        // The count comes from the shop's shield item, not the avatar inventory, and is clamped to
        // 0 through 99999999.
        ShieldsText.Number = Mathf.Clamp(Shop.Instance.GetItem(Shop.SHIELD_ID).Count, 0, 99999999);
    }

    void UpdateClover()
    {
        // Clover availability is asked of the avatar itself rather than counted, and the icon is
        // swapped only on a change.
        bool newClover = player.CanUseLuckyBreakClover();

        if (newClover != lastClover)
        {
            lastClover = newClover;
            
            if (newClover)
            {
                Clovers.RefreshMaterial(skinCloverType);
            }
            else
            {
                Clovers.RefreshMaterial(skinEmptyCloverType);
            }
        }
    }
    void UpdateSafetySpring()
    {

        // Same clamped shop-count lookup as the shields, using the safety spring item.
        SafetySpringText.Number = Mathf.Clamp(Shop.Instance.GetItem(Shop.SAFETY_SPRING_ID).Count, 0, 99999999);
    }


    public void Show()
    {
        // Intro depends on the mode showing score, while Start decides whether to call Show from
        // ShowConsumables.
        if (GameModeManager.ShowScore())
        {
            ConsumablesTransition.StartIntroTransition();
        }
    }

    public void Hide()
    {
        ConsumablesTransition.StartOutroTransition();
    }



}
