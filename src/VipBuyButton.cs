/*
 * Keeps a VIP purchase button in step with the player's VIP state. Awake wires a press to
 * OnRelease and greys the button out for a player who is already VIP. A press offers item 9114 in
 * a popup, a yes buys it, and BuyResult then greys the button if the player has become VIP.
 */
using UnityEngine;

public class VipBuyButton : MonoBehaviour {
    public GUI3DButton Vip_Btn;
    ItemInfo item;

    void Awake() {
        if (!Vip_Btn)
        {
            // Falls back to a button on this same object when none is assigned.
            Vip_Btn = transform.GetComponent<GUI3DButton>();
            if (!Vip_Btn)
            {
                Debug.LogWarning(name + "对象没有GUI3DButton组件");
            }
        }
        if (Vip_Btn)
        {
            Vip_Btn.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
        }
        if (GameDataBase<GameData>.Instance.IsVIP && Vip_Btn != null)
        {
            Vip_Btn.enabled = false;
            Vip_Btn.RefreshMaterial(GUI3DSkinType.GUISkin3D_Invalid);
        }
    }

    //自动已购买 监听
    void OnRelease(GUI3DOnReleaseEvent evt)
    {
        Debug.Log("点击   VIP 按钮");
        if (!Shop.Instance.HasPurchasedItem(9114))
        {
            item = Shop.Instance.GetItem(9114);
            GUI3DPopupManager.Instance.ShowPopup("Gift_vip0", new GUI3DPopupManager.OnCloseCallback(callback));
        }
        else
        {
            Debug.Log("无需购买 VIP 按钮");
        }
    }

    void callback(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.BUTTON_YES)
        {
            Shop.Instance.Purchase(item.Id, BuyResult);
        }
    }
    void callbackConfirm(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.BUTTON_YES)
        {
            Shop.Instance.Purchase(item.Id, BuyResult);
        }
    }
    void BuyResult(Shop.PurchaseResult res, string error)
    {
        Debug.Log("购买结果：" + res + "。。。。。。。。。。。。。。。。。。。。。。。。。。。。");
        // The check uses IsVIP rather than res, so the button stays active after any purchase that
        // did not make the player VIP.
        if (GameDataBase<GameData>.Instance.IsVIP && Vip_Btn != null)
        {
            Vip_Btn.enabled = false;
            Vip_Btn.RefreshMaterial(GUI3DSkinType.GUISkin3D_Invalid);
        }
    }

    void OnEnable() {
    }

}
