/*
 * Grants free gift rewards when its popup closes with Yes, listening to the popup's CloseEvent
 * while enabled. FreeA adds 150 soft and 2 hard cash, then opens the FreeB gift. FreeB adds 400
 * soft and 10 hard cash, then has GiftManager push a billing gift.
 */
using UnityEngine;

public class GetGiftButton : MonoBehaviour {
	public GiftType gifttype; 
    private GUI3DPopup popup;
	
    void OnEnable()
    {
        if (popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }

        if (popup != null)
        {
            popup.CloseEvent += OnCloseBuyGift;
        }
    }
	
	void OnDisable()
	{
		if (popup != null)
        {
            popup.CloseEvent -= OnCloseBuyGift;
        }
        
	}
	
		/// <summary>
    /// Raises the close buy gift event.
    /// </summary>
    /// <param name="result">Result.</param>
    private void OnCloseBuyGift(GUI3DPopupManager.PopupResult result)
    {
        if (result  == GUI3DPopupManager.PopupResult.Yes)
        {
	        // Gift types other than FreeA and FreeB match no case and grant nothing.
	        switch(gifttype){
		        case GiftType.FreeA:
			        Debug.Log("免费A");
			        GameDataBase<GameData>.Instance.PlayerSoftCash += 150;
			        GameDataBase<GameData>.Instance.PlayerHardCash += 2;

			        // Game data and player prefs are saved before the next popup opens, so the
			        // reward persists even if the chain stops here.
			        GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
			        GiftManager.Instance.ShowGiftByID(GiftType.FreeB,false,2);
			        break;
			        
		        case GiftType.FreeB:
			        Debug.Log("免费B");
                    GameDataBase<GameData>.Instance.PlayerSoftCash += 400;
                    GameDataBase<GameData>.Instance.PlayerHardCash += 10;
                    GameDataBase<GameData>.Instance.Save(true);
                    PlayerPrefsWrapper.Save();
			        GiftManager.Instance.ShowPushBilling(false);
			        break;
	        }
           
        }
    
        

    }


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
