/*
 * Popup that explains why a single-player versus stage cannot be raced, built from the stage
 * passed as its first parameter when it is shown. ShowRequirements picks one of three layouts: a
 * locked stage, unmet requirements with a button to play or to shop, or a plain OK. Both action
 * buttons close the popup with Yes, which the race screen's close callback turns into loading a
 * game or opening the shop.
 */
using UnityEngine;

public class VersusSinglePlayerRequirementsPopup : MonoBehaviour 
{
    public GUI3DObject icon;
    public GUI3DText text;
    public GUI3DButton okButton;
    public GUI3DButton closeButton;
    public GUI3DButton openShopButton;
    public GUI3DButton playSurvivalButton;
    
    private GUI3DPopup popup;

    public void Awake()
    {
        popup = GetComponent<GUI3DPopup>();
        
        openShopButton.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnOpenShopClick);
        playSurvivalButton.ClickEvent += new GUI3DInteractiveObject.OnClickEvent(OnPlaySurvivalClick);
    }
    
    public void OnEnable()
    {
        if (popup.IsShowing)
        {
            // Params[0] must be a VersusSinglePlayerData; VersusSinglePlayerGUI passes the shown
            // stage here.
            VersusSinglePlayerData data = (VersusSinglePlayerData)popup.Params[0];
            ShowRequirements(data);
        }
    }
    
    private void ShowRequirements(VersusSinglePlayerData singlePlayerData)
    {
        icon.ObjectSize = Vector2.zero;
        // A locked stage is reported first, even when its requirements are also unmet.
        if (!singlePlayerData.ValidateStageAvailable())
        {
            text.SetText("You must complete the previous Stage first!");
            icon.RefreshMaterial("MainMenu_Icons", "Versus");
            
            closeButton.SetVisible(false);
            openShopButton.SetVisible(false);
            playSurvivalButton.SetVisible(false);
            okButton.SetVisible(true);
        }
        else if (!singlePlayerData.ValidateRequirements())
        {
            text.SetText(singlePlayerData.GetRequirementDescription());
            icon.RefreshMaterial(singlePlayerData.GetRequirementIcon());
            
            closeButton.SetVisible(true);
            okButton.SetVisible(false);
            // A player-level requirement offers play survival instead of the shop and adds a hint
            // line to the description.
            if (singlePlayerData.requirements.requirement == VersusRequirementType.PlayerLevel)
            {
                text.SetText(text.Text + "\nPlay Survival to level up!");
                openShopButton.SetVisible(false);
                playSurvivalButton.SetVisible(true);
            }
            else
            {
                openShopButton.SetVisible(true);
                playSurvivalButton.SetVisible(false);
            }
        }
        else
        {
            closeButton.SetVisible(false);
            openShopButton.SetVisible(false);
            playSurvivalButton.SetVisible(false);
            okButton.SetVisible(true);
        }
    }
    
    private void OnPlaySurvivalClick(GUI3DOnClickEvent evt)
    {
        popup.Close(GUI3DPopupManager.PopupResult.Yes);
    }
    
    private void OnOpenShopClick(GUI3DOnClickEvent evt)
    {
        popup.Close(GUI3DPopupManager.PopupResult.Yes);
    }
}
