/*
 * Fills a text label and an icon with a hint when the object starts. The hint comes from the
 * HintsManager singleton, chosen by forced id, by forced level and index, or at random for the
 * player's level. The chosen HintInfo is kept so that OnDisable can release its icon texture when
 * that skin is volatile. Refresh, driven by a debug button, steps through the hints by id instead.
 */
using UnityEngine;

internal class Hint
{
    public string HintStr;
    public GUI3DSkinType Icon;
    public float Scale;
    /// <summary>
    /// Scale defaults to 1 when it is not given.
    /// </summary>
    public Hint(string hint, GUI3DSkinType icon)
    {
        HintStr = hint;
        Icon = icon;
        Scale = 1f;
    }

    public Hint(string hint, GUI3DSkinType icon, float scale)
    {
        HintStr = hint;
        Icon = icon;
        Scale = scale;
    }
}

public class Hints : MonoBehaviour 
{
    public GUI3DObject Icon;
    public bool OverrideHint = true;

    /// <summary>
    /// -1 means not forced. ForceShowLevel takes effect only together with ForceShowId, which then
    /// indexes the hints of that level.
    /// </summary>
    public int ForceShowLevel = -1;
    public int ForceShowId = -1;

    private GUI3DText text;
    private HintInfo hint = null;

    public string[] AverageExcludeScenes;
    public string[] GoodExcludeScenes;

    public static int id = 0;

    void Start()
    {
		hint = null;
        if (text == null)
            text = GetComponent<GUI3DText>();

        if (text != null)
        {
            if (ShowHints())
            {
                HintInfo hintInfo = null;
                int playerLevel = 0;

                if (GameDataBase<GameData>.Instance != null)
                {
                    playerLevel = GameDataBase<GameData>.Instance.PlayerLevel;
                }

                if (ForceShowId != -1)
                {
                    if (ForceShowLevel != -1)
                    {
                        hintInfo = HintsManager.Instance.GetHintByLevel(ForceShowLevel, ForceShowId);
                    }
                    else
                    {
                        hintInfo = HintsManager.Instance.GetHintById(ForceShowId);
                    }
                }
                else
                {
                    hintInfo = HintsManager.Instance.GetRandomHint(playerLevel);
                }

                if (hintInfo != null)
                {
                    text.Text = hintInfo.Text;                    
                    GUI3DSkinType iconType = GUI3DGlobalParameters.Instance.GetSkinType(hintInfo.PictureGroup, hintInfo.PictureName);
                    Icon.ObjectSize = Vector2.zero;
                    Icon.RefreshMaterial(iconType);
                    // Kept so that OnDisable knows which skin to release.
                    hint = hintInfo;
                }
            }
            else
            {
                text.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Next id for Refresh. It only grows, so once it passes the last hint, GetHintById returns
    /// null and the label stops changing.
    /// </summary>
    private int testId = 0;


    public void Refresh()
    {
        HintInfo hintInfo = HintsManager.Instance.GetHintById(testId++);

        if (hintInfo != null)
        {
            text.Text = hintInfo.Text;
            GUI3DSkinType iconType = GUI3DGlobalParameters.Instance.GetSkinType(hintInfo.PictureGroup, hintInfo.PictureName);
            Icon.ObjectSize = Vector2.zero;
            Icon.RefreshMaterial(iconType);
            

            hint = hintInfo;
        }
    }

    private void OnDisable()
    {
        if (hint != null)
        {
            // The skin is looked up again by group and name. A volatile skin has its texture
            // cleared, and the icon's skin is reset to None.
            GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(hint.PictureGroup, hint.PictureName);
            if (skin != null && skin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(skin);
                Icon.Skin = GUI3DSkinType.None;
            }
        }
    }

    private bool ShowHints()
    {
        return true;
    }
}
