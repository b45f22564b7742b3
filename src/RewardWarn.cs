/*
 * Shows a reward notice. Callers set the icon type and text through write-only properties before
 * Start runs; Start then picks the icon skin, or hides the icon for none, and copies the text into
 * the label.
 */
using UnityEngine;

public enum RewardIconType
{
    fallsave,
    shield,
    soft,
    none,
};

public class RewardWarn : MonoBehaviour
{
    public GUI3DObject RewardIcon;
    public GUI3DText RewardString;

    private RewardIconType rewardIconType;
    private string rewardText;

    public RewardIconType RewardIconType
    {
        set { rewardIconType = value; }
    }

    public string RewardText
    {
        set { rewardText = value; }
    }


    // Use this for initialization
    private void Start()
    {
        switch (rewardIconType)
        {
            case RewardIconType.fallsave:
                RewardIcon.RefreshMaterial(GUI3DSkinType.button_coin_tile_skull);
                break;
            case RewardIconType.shield:
                RewardIcon.RefreshMaterial(GUI3DSkinType.shared_shield);
                break;
            case RewardIconType.soft:
                RewardIcon.RefreshMaterial(GUI3DSkinType.store_star_icon);
            break;
            case RewardIconType.none:
            RewardIcon.gameObject.SetActive(false);
                break;
        }

        // The text is copied only here, so setting RewardText after Start does not change the
        // label.
        RewardString.Text = rewardText;
    }
}
