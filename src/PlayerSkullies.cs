/*
 * Shows the player's soft or hard cash in a text field, chosen by Type, and keeps it up to date
 * while enabled. OnEnable writes the formatted current balance and subscribes to the matching
 * change event. OnDisable unsubscribes from that same event, and OnPlayerMoneyChange rewrites the
 * text with each new amount.
 */
using UnityEngine;

public class PlayerSkullies : MonoBehaviour
{
    public enum CashType { Soft, Hard }

    public GUI3DText Text;
    public CashType Type;

    void OnEnable()
    {
        if(Text == null)
        {
            // If no text is assigned, the GUI3DText on this same object is used.
            Text = this.GetComponent<GUI3DText>();
        }

        if (GameDataBase<GameData>.Instance != null)
        {
            // Type should not change while the object is enabled, because OnDisable picks which
            // event to unsubscribe from by the current Type.
            if (Type == CashType.Soft)
            {
                Text.Text = StringUtil.FormatNumbers(GameDataBase<GameData>.Instance.PlayerSoftCash);
                GameDataBase<GameData>.Instance.PlayerSoftCashChangeEvent += OnPlayerMoneyChange;
            }
            else
            {
                Text.Text = StringUtil.FormatNumbers(GameDataBase<GameData>.Instance.PlayerHardCash);
                GameDataBase<GameData>.Instance.PlayerHardCashChangeEvent += OnPlayerMoneyChange;
            }
        }
    }

    void OnDisable()
    {
        if (GameDataBase<GameData>.Instance != null)
        {
            if (Type == CashType.Soft)
            {
                GameDataBase<GameData>.Instance.PlayerSoftCashChangeEvent -= OnPlayerMoneyChange;
            }
            else
            {
                GameDataBase<GameData>.Instance.PlayerHardCashChangeEvent -= OnPlayerMoneyChange;
            }
        }
    }

    /// <summary>
    /// The event passes the new balance, which is formatted the same way as the initial value.
    /// </summary>
    private void OnPlayerMoneyChange(int money)
    {
        Text.Text = StringUtil.FormatNumbers(money);
    }
}
