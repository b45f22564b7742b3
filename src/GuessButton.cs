/*
 * Turns presses on the four guess buttons into a guess round. It stores the chosen entrant on
 * GuessManage, then either starts the day's free guess, charges 1000 soft cash, or opens a
 * not-enough-cash popup. That popup's OK callback credits cash and retries the charge. The handler
 * is attached to the sibling GUI3DButton's release event only while this component is enabled.
 */
using UnityEngine;

public class GuessButton : MonoBehaviour
{
    private GUI3DButton button;
    private ItemInfo item;
	private int HardCash;

    void Awake()
    {
        item = Shop.Instance.GetItem(9901);//1000金币
    }

    void OnEnable()
    {
        // The button is fetched lazily in both the enable and disable handlers, so whichever runs
        // first has it.
        if(button == null)
        {
            button = GetComponent<GUI3DButton>();
        }

        button.ReleaseEvent += OnRelease;
    }

    void OnDisable()
    {
        if (button == null)
        {
            button = GetComponent<GUI3DButton>();
        }
        button.ReleaseEvent -= OnRelease;
    }

    void OnRelease(GUI3DOnReleaseEvent evt)
    {
        switch (name)
        {
            case "Guess1":
            case "Guess2":
            case "Guess3":
            case "Guess4":
				GuessManage.Instance.selectName = name;
				// The entrant number is the name's last digit, so "Guess3" gives 3; GuessManage
				// also compares selectName itself during ranking.
				GuessManage.Instance.selectID = int.Parse(name.Substring(name.Length - 1, 1));
                OnBuyItem();
                break;

            case "lingqu":
                Debug.Log("lingqu");
                break;
            default:
                break;
        }

    }

    void OnBuyItem()
    {
		// The first guess of the day is free. The date stamp written here is what GuessManage
		// reads in its next Awake to decide isFirst.
		if (GuessManage.Instance.isFirst)
        {
			PlayerPrefs.SetString("GuessData", System.DateTime.Now.ToString("yyyyMMdd"));
			GuessManage.Instance.StartGuess();
			GuessManage.Instance.isFirst = false;
        }
        else
        {
            // A paid guess stamps the date, deducts 1000 soft cash, saves both stores and starts
            // the round.
            if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 1000)
            {
				Debug.Log("点击购买成功");
				GuessManage.Instance.isFirst = false;
				PlayerPrefs.SetString("GuessData", System.DateTime.Now.ToString("yyyyMMdd"));
				GameDataBase<GameData>.Instance.PlayerSoftCash -= 1000;
                GameDataBase<GameData>.Instance.Save(true);
                PlayerPrefsWrapper.Save();
				GuessManage.Instance.StartGuess();
            }
            else
            {
                // The shortfall is passed to the popup; for example, a price of 1000 with 400 held
                // gives 600. The hard cash balance is kept for BuyCall.
                int cash = Shop.Instance.GetItemPrice(item) - GameDataBase<GameData>.Instance.PlayerSoftCash;
                HardCash = GameDataBase<GameData>.Instance.PlayerHardCash;
                GUI3DPopupManager.Instance.ShowPopup("NotEnoughSoftCash",
                    new GUI3DPopupManager.OnCloseCallback(BuyCall),
                    new object[] { cash, item });
            }
        }
    }

    /// <summary>
    /// On OK the player gets 1000 soft cash: through the first branch when the stored hard cash is
    /// above 1, otherwise by spending 2 hard cash when the current balance is above 1. The guess is
    /// then paid and started only if the balance reaches 1000. Any other result changes nothing.
    /// </summary>
    void BuyCall(GUI3DPopupManager.PopupResult result)
    {
        if (result == GUI3DPopupManager.PopupResult.OK)
        {
			Debug.Log("购买竞猜");
			if(HardCash > 1)
			{				
				GameDataBase<GameData>.Instance.PlayerSoftCash += 1000;
				GameDataBase<GameData>.Instance.Save(true);
				PlayerPrefsWrapper.Save();
			}
			else if(GameDataBase<GameData>.Instance.PlayerHardCash > 1)
			{				
				GameDataBase<GameData>.Instance.PlayerHardCash -= 2;
				GameDataBase<GameData>.Instance.PlayerSoftCash += 1000;
				GameDataBase<GameData>.Instance.Save(true);
				PlayerPrefsWrapper.Save();
			}
			
            if (GameDataBase<GameData>.Instance.PlayerSoftCash >= 1000)
            {
                GameDataBase<GameData>.Instance.PlayerSoftCash -= 1000;
                GameDataBase<GameData>.Instance.Save(true);
				GuessManage.Instance.StartGuess();
            }
        }
    }
}
