/*
 * Shows the avatar's lives as a row of icons, redrawn only when the inventory's life count
 * changes.
 */
using UnityEngine;

public class LivesGUI : MonoBehaviour
{
	private const string skinGroup = "Hud";
	private const string skinLife = "Life_Icon";
	private const string skinEmptyLife = "Empty_Life_Icon";
	
	private GUI3DSkinType skinLifeType;
	private GUI3DSkinType skinEmptyLifeType;
	
	public GUI3DObject[] Lives;
	
	private int lastLives;
	
	private AvatarInventory playerInventory;
	
	private void Awake()
	{
		// Skin ids are read straight from GetSkin, so both Hud skins must be registered before
		// this component wakes.
		GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(LivesGUI.skinGroup,LivesGUI.skinLife);
		skinLifeType = (GUI3DSkinType)skin.id;
		
		skin = GUI3DGlobalParameters.Instance.GetSkin(LivesGUI.skinGroup,LivesGUI.skinEmptyLife);
		skinEmptyLifeType = (GUI3DSkinType)skin.id;
		
		// -1 matches no life count, so the first Update always draws.
		lastLives = -1;
	}
	
	void Start()
	{
		if (CharHelper.Available) {
			playerInventory = CharHelper.GetAvatar().inventory;
		}
	}
	
	private void Update()
	{
		// Without an avatar at Start the inventory stays unset, and the row is never drawn.
		if (!playerInventory) {
			return;
		}
		
		if (this.lastLives != playerInventory.GetLives()) {
			this.lastLives =  playerInventory.GetLives();
			UpdateLives(playerInventory.GetLives());
		}
	}
	
	private void UpdateLives(int lives)
	{
		// Each slot is full below the life count, empty below the maximum, and hidden past it.
		// With 2 lives, a maximum of 3 and 5 slots, slots 0-1 are full, slot 2 is empty and slots
		// 3-4 are hidden.
		for (int i=0; i<Lives.Length; i++)
		{
			if (i < lives)
			{
				Lives[i].SetVisible(true);
				Lives[i].RefreshMaterial(skinLifeType);
			}
			else if (i < playerInventory.GetMaxLives())
			{
				Lives[i].SetVisible(true);
				Lives[i].RefreshMaterial(skinEmptyLifeType);
			}
			else
			{
				Lives[i].SetVisible(false);
			}
		}
	}
}
