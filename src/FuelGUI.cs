/*
 * Drives the HUD panel that shows the equipped vehicle's fuel. It wakes on VehicleEquippedEvent,
 * and while enabled it moves a fuel indicator, writes the fuel text and swaps in the vehicle's
 * icon each frame. It hides itself with an outro once the avatar has no vehicle or the game mode
 * hides fuel. Icon skin ids are resolved up front in UpdateIcons, and again after a game reset,
 * from the vehicle factory's alias gear or else the shop's current item. The skin on the icon
 * holds one volatile texture reference, taken in UpdateVehicleIcon and given back when the icon
 * changes, the component is disabled or it is destroyed.
 */
using UnityEngine;

public class FuelGUI : MonoBehaviour 
{
	public GUI3DObject Icon;
	public GUI3DObject FuelIndicator;	
	/// <summary>
	/// Local z of the indicator at a fuel fraction of 0; Position2 is its z at a fraction of 1, and
	/// diff holds the span between them.
	/// </summary>
	public float Position1;
	public float Position2;
	public bool Test;
	
	public GUI3DText fuelValue;
	
	GUI3DTransition transition;
	
	/// <summary>
	/// Starts at 0, so a vehicle first shown with an empty tank leaves the indicator at its
	/// authored position until the fraction changes.
	/// </summary>
	float lastFuelNormalized;
	float diff;
	/// <summary>
	/// Copy of the indicator's authored local position; only z is rewritten, so x and y stay as
	/// authored.
	/// </summary>
	Vector3 position;
	
	GUI3DSkinType jetpackIcon;
	GUI3DSkinType snowballIcon;
	GUI3DSkinType snowmobileIcon;
	GUI3DSkinType birdIcon;
	GUI3DSkinType bombIcon;
	
	VehicleType lastVehicleType;
	/// <summary>
	/// Skin that currently holds this panel's volatile texture reference, or null when none is
	/// held.
	/// </summary>
	GUI3DSkin lastSkin;
	
	public void Awake () {
		transition = GetComponent<GUI3DTransition>();
		lastFuelNormalized = 0f;
		diff = Position2 - Position1;
		position = FuelIndicator.transform.localPosition;
		
		GameEventDispatcher.AddListener("VehicleEquippedEvent", OnVehicleEquipped, false);
		MonoBehaviorSingleton<GameLogic>.Instance.OnResetEvent += OnReset;
		
		UpdateIcons ();
		
		// Update stays off until OnVehicleEquipped turns it on, so the panel does nothing before a
		// vehicle is equipped.
		this.enabled = false;
	}
	
	public void OnDestroy () {
		if (MonoBehaviorSingleton<GameLogic>.IsAvailable()) {
			MonoBehaviorSingleton<GameLogic>.Instance.OnResetEvent -= OnReset;
		}
		
		GameEventDispatcher.RemoveListener("VehicleEquippedEvent", OnVehicleEquipped);
		
		// Gives back the reference taken in UpdateVehicleIcon, skipping the call when the global
		// parameters instance is already null at teardown.
		if (lastSkin != null) {
			if (GUI3DGlobalParameters.Instance != null) {
				GUI3DGlobalParameters.Instance.DecreaseVolatileTextureReferenceCount(lastSkin);
			}
			
			lastSkin = null;
		}
	}
	
	public void OnDisable () {
		// Turning the panel off clears the icon and releases its texture reference.
		UpdateVehicleIcon (VehicleType.None);
	}
	
	void OnReset () {
		// Because after the game reset, everything is re-instantiated,
		// we need to make sure the icon gets updated.
		// Confusion is caused when a vehicle is equipped but not used,
		// and the game is reset; when it is equipped once again,
		// no update is being done because the same type if vehicle is being equipped.
		
		lastVehicleType = VehicleType.None;
		UpdateIcons ();
	}
	
	/// <summary>
	/// Jetpack, snowmobile and bird prefer the factory's alias gear and otherwise use the shop's
	/// current item; snowball and bomb pass no item, so they always get their default icon.
	/// </summary>
	void UpdateIcons () {
		if (MonoBehaviorSingleton<VehicleFactory>.Instance.GetVehicleAliasGearInfo(VehicleType.Jetpack) == null) {
			jetpackIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Jetpack", Shop.Instance.GetCurrentJetpack());
		} else {
			jetpackIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Jetpack", MonoBehaviorSingleton<VehicleFactory>.Instance.GetVehicleAliasGearInfo(VehicleType.Jetpack));
		}
		
		if (MonoBehaviorSingleton<VehicleFactory>.Instance.GetVehicleAliasGearInfo(VehicleType.Snowmobile) == null) {
			snowmobileIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Snowmobile", Shop.Instance.GetCurrentSnowmobile());
		} else {
			snowmobileIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Snowmobile", MonoBehaviorSingleton<VehicleFactory>.Instance.GetVehicleAliasGearInfo(VehicleType.Snowmobile));
		}
		
		if (MonoBehaviorSingleton<VehicleFactory>.Instance.GetVehicleAliasGearInfo(VehicleType.Bird) == null) {
			birdIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Bird", Shop.Instance.GetCurrentAirMount());
		} else {
			birdIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Bird", MonoBehaviorSingleton<VehicleFactory>.Instance.GetVehicleAliasGearInfo(VehicleType.Bird));
		}

		snowballIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Snowball", null);
		bombIcon = GetVehicleSkin("Vehicle_Icons", "Icon_Bomb", null);
	}
	
	/// <summary>
	/// Resolves a skin id in order: the item's HD picture when HD icons are on, else its SD
	/// picture; then the default group and icon; then None. With HD on, the HD material is loaded
	/// only when both the HD and SD skins are found, but the HD skin id is still returned if only
	/// the SD one is missing.
	/// </summary>
	GUI3DSkinType GetVehicleSkin (string defaultGroup, string defaultIcon, ItemInfo currentItem) {
		bool hasHDGUI = QualityManager.HasHDIcons();
		
		if (currentItem != null) {
			GUI3DSkin skin;
			
			if (hasHDGUI) {
				skin = GUI3DGlobalParameters.Instance.GetSkin(currentItem.HdPictureGroup, currentItem.HdPictureName);
				
				GUI3DSkin sdSkin = GUI3DGlobalParameters.Instance.GetSkin(currentItem.PictureGroup, currentItem.PictureName);
				
				if (skin != null && sdSkin != null)
					GUI3DGlobalParameters.Instance.LoadHDMaterial((GUI3DSkinType)skin.id, (GUI3DSkinType)sdSkin.id, false);
			} else {
				skin = GUI3DGlobalParameters.Instance.GetSkin(currentItem.PictureGroup, currentItem.PictureName);
			}
			
			if (skin != null) {
				return (GUI3DSkinType)skin.id;
			}
		}
		
		GUI3DSkin defaultSkin = GUI3DGlobalParameters.Instance.GetSkin(defaultGroup, defaultIcon);
		if (defaultSkin != null) {
			return (GUI3DSkinType)defaultSkin.id;
		}
		
		return GUI3DSkinType.None;
	}
	
	public void Update () {
		PlayerAvatar avatar = CharHelper.GetAvatar();
		
		if (!avatar) {
			return;
		}
		
		// A missing avatar just skips the frame, while a missing vehicle or a mode without fuel
		// plays the outro and stops Update until the next equip event.
		if (avatar.ActiveVehicle != null && GameModeManager.ShowVehicleFuel()) {
			ShowVehicleInfo(avatar.ActiveVehicle);
		} else {
			transition.StartOutroTransition();
			
			this.enabled = false;
		}
	
	}
	
	void OnVehicleEquipped (object sender, GameEvent e) {
		Vehicle vehicle = CharHelper.GetAvatar().ActiveVehicle;
		
		if (vehicle != null && GameModeManager.ShowVehicleFuel()) {
			ShowVehicleInfo(vehicle);
			
			// The intro starts only from Hide or Outro, so equipping again while the panel is
			// shown or still coming in does not restart it.
			if (transition.CurrentState == GUI3DTransition.States.Hide || 
				transition.CurrentState == GUI3DTransition.States.Outro) {
				transition.StartIntroTransition();
			}
			
			this.enabled = true;
		}
	}
	
	void ShowVehicleInfo (Vehicle vehicle) {
		UpdateVehicleFuel (vehicle);
		UpdateVehicleIcon (vehicle.vehicleType);
	}
  
	void UpdateVehicleFuel(Vehicle vehicle)
	{
		float fuelNormalized = vehicle.fuel/vehicle.MaxFuel;
	
		Debuger.Log("道具燃料     ："+vehicle.fuel+"/"+vehicle.MaxFuel);
		// The number is fuel / 10 truncated, plus one: fuel 45 shows 5, and fuel 0 shows 1.
		fuelValue.Text = ((int)(vehicle.fuel / 10) + 1) + string.Empty;

		// A snowmobile's fraction is capped by its damage resistance, so the bar tracks whichever
		// runs out first: fuel 80/100 with resistance 30/100 gives 0.3.
		if (vehicle.vehicleType == VehicleType.Snowmobile) {
			float damageResistanceNormalized = (float)vehicle.damageResistance / (float)vehicle.MaxDamageResistance;
			
			fuelNormalized = Mathf.Min(fuelNormalized, damageResistanceNormalized);
		}
		
		if(fuelNormalized != this.lastFuelNormalized) {
			this.lastFuelNormalized = fuelNormalized;
			// Linear placement between the two z values: with Position1 -2, Position2 2 and a
			// fraction of 0.25, z is -2 + 4 × 0.25 = -1.
			this.position.z = this.Position1 + (this.diff * fuelNormalized);
			this.FuelIndicator.transform.localPosition = this.position;
		}
	}
	
	/// <summary>
	/// Returns the second UV entry of the skin's texture divided by 1024 on both axes, or 1/1024 on
	/// both when no UVs are found; the offset method below does the same with the first entry.
	/// </summary>
	Vector2 GetTextureScaleFromSkin (GUI3DSkinType type) {
		Vector2[] uvs = GUI3DGlobalParameters.Instance.GetUV(GUI3DGlobalParameters.Instance.GetSkin(type).TextureName);
		Vector2 objectSize = Vector2.one;
		
		if (uvs != null)
			objectSize = uvs[1];
		
		return new Vector2(objectSize.x/ 1024f, objectSize.y / 1024f);
	}

	Vector2 GetTextureOffsetFromSkin (GUI3DSkinType type) {
		Vector2[] uvs = GUI3DGlobalParameters.Instance.GetUV(GUI3DGlobalParameters.Instance.GetSkin(type).TextureName);
		Vector2 objectSize = Vector2.one;
		
		if (uvs != null)
			objectSize = uvs[0];
		
		return new Vector2(objectSize.x / 1024f, objectSize.y / 1024f);
	}
	
	void UpdateVehicleIcon (VehicleType vehicleType) {
		// All work is skipped unless the type changes, which is why OnReset forces lastVehicleType
		// back to None.
		if(vehicleType != this.lastVehicleType){
			this.lastVehicleType = vehicleType;
			this.Icon.ObjectSize = Vector2.zero;
			
			// Releasing the old skin before the switch keeps at most one reference held by this
			// panel.
			if (lastSkin != null) {
				GUI3DGlobalParameters.Instance.DecreaseVolatileTextureReferenceCount(lastSkin);
				
				lastSkin = null;
			}
			
			// Jetpack, snowmobile and bird icons are drawn at 0.66 scale, while snowball and bomb
			// are drawn at full scale. None only clears the material and keeps the last scale, and
			// a type with no case keeps the icon's previous material.
			switch(vehicleType)
			{
			case VehicleType.None:
				this.Icon.RefreshMaterial( GUI3DSkinType.None );
				break;
			case VehicleType.Jetpack:
				this.Icon.RefreshMaterial( jetpackIcon );
				this.Icon.transform.localScale = new Vector3(.66f, .66f, 1);
				break;
			case VehicleType.Snowmobile:
				this.Icon.RefreshMaterial( snowmobileIcon );
				this.Icon.transform.localScale = new Vector3(.66f, .66f, 1);
				break;
			case VehicleType.Snowball:
				this.Icon.RefreshMaterial( snowballIcon );
				this.Icon.transform.localScale = Vector3.one;
				break;
			case VehicleType.Bird:
				this.Icon.RefreshMaterial( birdIcon );
				this.Icon.transform.localScale = new Vector3(.66f, .66f, 1);
				break;
			case VehicleType.JetpackBomb:
				this.Icon.RefreshMaterial( bombIcon );
				this.Icon.transform.localScale = Vector3.one;
				break;
			}
			
			// The skin is read back from the icon after RefreshMaterial, so the counted skin is
			// the one actually shown; when no skin is found, nothing is counted and lastSkin stays
			// null.
			lastSkin = GUI3DGlobalParameters.Instance.GetSkin(Icon.Skin);
			
			if (lastSkin != null) {
				GUI3DGlobalParameters.Instance.IncreaseVolatileTextureReferenceCount(lastSkin);
			}
		}
	}
}
