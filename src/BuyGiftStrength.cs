/*
 * Offers an endless-strength gift half a second after start, unless shop item 9106 is already
 * purchased. ShowStrength opens the "Gift_Wuxiantili" popup with callback1 and caches item 9106. A
 * Cancel answer routes to OnBuyItem, which buys that item through the shop. A Yes answer instead
 * spends 18000 soft cash directly when the balance covers it, and otherwise shows a warning popup.
 */
using UnityEngine;

public class BuyGiftStrength : MonoBehaviour {
	private GUI3DButton button;
	
	private ItemInfo item;
	
	void Start () {
		Debug.Log ("aaa");
		Invoke("ShowStrength", 0.5f);
	}

    void callback1(GUI3DPopupManager.PopupResult result)
    {
        switch(result)
        {
            case GUI3DPopupManager.PopupResult.Yes:
                // The check is inclusive, so a balance of exactly 18000 is accepted and drops to
                // 0.
                if(GameDataBase<GameData>.Instance.PlayerSoftCash >= 18000)
                {
                    GameDataBase<GameData>.Instance.PlayerSoftCash -= 18000;
                    GameDataBase<GameData>.Instance.EndlessStrength = true;
                }
                else
                {
                    GUI3DPopupManager.Instance.ShowPopup("NormalWarn","您当前金币不足,请立即前往充值!");
                }
                break;
            case GUI3DPopupManager.PopupResult.Cancel:
                OnBuyItem();
                break;
            case GUI3DPopupManager.PopupResult.No:
                break;
        }
    }

    void ShowStrength()
    {
        if (!MonoBehaviorSingletonCreate<Shop>.Instance.HasPurchasedItem(9106))
        {
            GUI3DPopupManager.Instance.ShowPopup("Gift_Wuxiantili", callback1);
            item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(9106);
            Debug.Log("推送无限体力");
        }
    }
	
    void callback(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.Yes)
        {
            OnBuyItem();
        }
    }

    private void OnBuyItem()
    {
        // item is set only in ShowStrength, so nothing is purchased before that has run.
        if (item == null)
            return;

        MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(item.Id);
    }
	
}
