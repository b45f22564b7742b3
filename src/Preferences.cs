/*
 * Shows the player's equipped character, snowboard, hat and scarf icons while enabled, and
 * releases their skins when disabled. OnEnable asks Shop for each item and loads its HD and SD
 * skin pair into the matching icon through LoadIcon. A missing hat or scarf gets fixed empty-slot
 * skins through LoadIconMissing. OnDisable clears any volatile texture an icon used and resets its
 * skin to None, so every enable loads the icons again.
 */
using UnityEngine;

public class Preferences : MonoBehaviour {

    public GUI3DObject AvatarIcon;
    public GUI3DObject SnowboardIcon;
    public GUI3DObject HatIcon;
    public GUI3DObject ScarfIcon;

    /// <summary>
    /// HD and SD group and name pairs for the empty hat and scarf icons; the names differ per group
    /// and are used exactly as written.
    /// </summary>
    private const string HDEmptyScarfSkinGroup	= "ScarfsHDIcons";
    private const string EmptyScarfSkinGroup	= "Scarfs";
    private const string EmptyScarfSkinName		= "NoScarfs";
    private const string HDEmptyScarfSkinName	= "NoScarf";

    private const string HDEmptyHatSkinGroup	= "HatsHDIcons";
    private const string EmptyHatSkinGroup		= "Hats";
    private const string HDEmptyHatSkinName		= "Nohats";
    private const string EmptyHatSkinName		= "NoHats";

    private void LoadIcon(ItemInfo gear, GUI3DObject icon)
    {
        // A null item or icon changes nothing, and the icon keeps whatever skin it had.
        if (gear != null && icon != null)
        {
            icon.ObjectSize = Vector2.zero;
            GUI3DSkinType hdSkin = GUI3DGlobalParameters.Instance.GetSkinType(gear.HdPictureGroup, gear.HdPictureName);
            GUI3DSkinType sdSkin = GUI3DGlobalParameters.Instance.GetSkinType(gear.PictureGroup, gear.PictureName);

            // Both skin types go to LoadHDMaterial first. The icon then switches to the HD skin
            // and refreshes its UVs.
            GUI3DGlobalParameters.Instance.LoadHDMaterial(hdSkin, sdSkin);
            icon.RefreshMaterial(hdSkin);
            icon.RefreshUV();
        }
    }

    /// <summary>
    /// Same steps as LoadIcon, but with explicit group and name strings instead of an item.
    /// </summary>
    private void LoadIconMissing(GUI3DObject icon, string hdPicGroup, string hdPicName, string picGroup, string picName)
    {
        if (icon != null)
        {
            icon.ObjectSize = Vector2.zero;
            GUI3DSkinType hdSkin = GUI3DGlobalParameters.Instance.GetSkinType(hdPicGroup, hdPicName);
            GUI3DSkinType sdSkin = GUI3DGlobalParameters.Instance.GetSkinType(picGroup, picName);

            GUI3DGlobalParameters.Instance.LoadHDMaterial(hdSkin, sdSkin);
            icon.RefreshMaterial(hdSkin);
            icon.RefreshUV();
        }
    }

    void OnEnable()
    {
        // Character and snowboard have no empty-slot fallback, so a null result leaves those icons
        // on the None skin set by OnDisable.
        LoadIcon(Shop.Instance.GetCurrentCharacter(), AvatarIcon);
        LoadIcon(Shop.Instance.GetCurrentSnowboard(), SnowboardIcon);

        GearInfo currentHat = Shop.Instance.GetCurrentHat();
        if (currentHat != null)
        {
            LoadIcon(currentHat, HatIcon);
        }
        else
        {
            LoadIconMissing(HatIcon, HDEmptyHatSkinGroup, HDEmptyHatSkinName, EmptyHatSkinGroup, EmptyHatSkinName);
        }

        GearInfo currentScarf = Shop.Instance.GetCurrentScarf();
        if (currentScarf != null)
        {
            LoadIcon(currentScarf, ScarfIcon);
        }
        else
        {
            LoadIconMissing(ScarfIcon, HDEmptyScarfSkinGroup, HDEmptyScarfSkinName, EmptyScarfSkinGroup, EmptyScarfSkinName);
        }
    }

    void OnDisable()
    {
        // Each icon releases a volatile texture before its skin is reset to None. Null icons are
        // skipped.
        if (ScarfIcon != null)
        {
            GUI3DSkin currentSkin = GUI3DGlobalParameters.Instance.GetSkin(ScarfIcon.Skin);
            if (currentSkin != null && currentSkin.IsVolatile)
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(currentSkin);

            ScarfIcon.Skin = GUI3DSkinType.None;
        }
        if (HatIcon != null)
        {
            GUI3DSkin currentSkin = GUI3DGlobalParameters.Instance.GetSkin(HatIcon.Skin);
            if (currentSkin != null && currentSkin.IsVolatile)
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(currentSkin);

            HatIcon.Skin = GUI3DSkinType.None;
        }
        if (SnowboardIcon != null)
        {
            GUI3DSkin currentSkin = GUI3DGlobalParameters.Instance.GetSkin(SnowboardIcon.Skin);
            if (currentSkin != null && currentSkin.IsVolatile)
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(currentSkin);
            
            SnowboardIcon.Skin = GUI3DSkinType.None;
        }
        if (AvatarIcon != null)
        {
            GUI3DSkin currentSkin = GUI3DGlobalParameters.Instance.GetSkin(AvatarIcon.Skin);
            if (currentSkin != null && currentSkin.IsVolatile)
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(currentSkin);
            
            AvatarIcon.Skin = GUI3DSkinType.None;
        }
    }

}
