/*
 * On enable, shows the pending earning with a hard- or soft-cash icon. It then credits that amount
 * to the matching balance, clears it and saves. Each enable pays out whatever is pending at that
 * moment.
 */
using UnityEngine;

public class PendingEarningsPopup : MonoBehaviour
{
    public GUI3DObject Icon;
    public GUI3DText Text;

    private void OnEnable()
    {
        GUI3DSkinType skinType;
        if(GameDataBase<GameData>.Instance.PendingEarningHardCash)
        {
            skinType = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Hard_Cash_Icon");
        }
        else
        {
            skinType = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Soft_Cash_Icon");
        }
        
        // The size is zeroed before RefreshMaterial so the icon picks up its size from the new
        // skin.
        Icon.ObjectSize = Vector2.zero;
        Icon.RefreshMaterial(skinType);
        
        Text.Text = StringUtil.FormatNumbers(GameDataBase<GameData>.Instance.PendingEarning);

        // The amount is credited before the pending fields are reset below. Clearing first would
        // credit zero and lose the currency choice.
        if(GameDataBase<GameData>.Instance.PendingEarningHardCash)
        {
            GameDataBase<GameData>.Instance.PlayerHardCash += GameDataBase<GameData>.Instance.PendingEarning;
        }
        else
        {
            GameDataBase<GameData>.Instance.PlayerSoftCash += GameDataBase<GameData>.Instance.PendingEarning;
        }

        GameDataBase<GameData>.Instance.PendingEarning=0;
        GameDataBase<GameData>.Instance.PendingEarningHardCash=false;
        // Saving after the reset persists the cleared state, so reopening the popup does not pay
        // the same earning twice.
        GameDataBase<GameData>.Instance.Save();
    }
}
