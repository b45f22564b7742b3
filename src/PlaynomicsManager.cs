/*
 * Bridges game events to the Playnomics plugin. On iPhone or Android, Start opens a session with
 * the device identifier and sends a user profile. On every platform it then listens for
 * "shopitembought" and "LevelUpEvent". Item IDs 2000 to 2005 become IAP transactions priced in
 * USD, levels 1, 5, 10, 15 and 20 become milestones, and static helpers send profiles and the
 * tutorial milestone.
 */
using UnityEngine;
using PlaynomicsPlugin;

public class PlaynomicsManager : MonoBehaviour
{
    private long PlaynomicAppId = 0L;

    public PlaynomicsManager()
    {
    }

    void Awake()
    {
        // Keeps the object, and so its listeners, alive across scene loads.
        DontDestroyOnLoad(this);
    }

    void Start () 
    {
        // The session start and profile send need an existing plugin instance; the listeners below
        // are added whether or not it exists.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (PlaynomicsPlugin.PlaynomicsInternal.instance != null)
            {
                PlaynomicsPlugin.PlaynomicsInternal.instance.startPlaynomics(PlaynomicAppId, SystemInfo.deviceUniqueIdentifier);
                // Profile source order: SolnoLioSocial user data first, then a GPSUser local
                // user's data, and otherwise a profile with no personal fields.
                if (SolnoLioSocial.Instance.UserData != null)
                {
                    SendUserInfo(SolnoLioSocial.Instance.UserData);
                }
                else if (Social.localUser is GPSUser && ((GPSUser)Social.localUser).UserData != null)
                {
                    SendUserInfo(((GPSUser)Social.localUser).UserData);
                }
                else
                {
                    SendBasicUserInfo();
                }

                Debug.Log (string.Format ("[PlaynomicsManager] StartPlaynomics. UserInfo"));
            }
        }

        GameEventDispatcher.AddListener("shopitembought", onItemBought, true);
        GameEventDispatcher.AddListener("LevelUpEvent", onLevelUp, true);     
    }

    /// <summary>
    /// Gender maps to MALE only for an exact, case-sensitive "male"; every other value becomes
    /// FEMALE. The birth year is narrowed to short, and the install date is sent as ticks.
    /// </summary>
    public static void SendUserInfo(SocialUserData userData)
    {
        PlaynomicsPlugin.PlaynomicsInternal.instance.userInfo(userData.Location, null, 
            (string.Compare(userData.Gender, "male") == 0 ? SexEnum.MALE : SexEnum.FEMALE), 
            (short)userData.Birthday.Year, null, null, null, ConfigParams.Instance.installDateTime.Ticks);
    }

    /// <summary>
    /// Sends UNKNOWN sex and a zero birth year, keeping only the install date ticks.
    /// </summary>
    public static void SendBasicUserInfo()
    {
        // Send unknown sex, installDate.
        PlaynomicsPlugin.PlaynomicsInternal.instance.userInfo(null, null, 
                SexEnum.UNKNOWN, 0, null, null, null, ConfigParams.Instance.installDateTime.Ticks);  
    }
    
    private void onItemBought(object sender, GameEvent e)
    {
        // Each "shopitembought" event must be a ShopItemEvent, since the direct cast throws for
        // any other type.
        ShopItemEvent evt = (ShopItemEvent)e;
        
        // Maps IDs 2000 to 2005 to USD amounts from 1.99 to 99.99; any other ID leaves 0 and is
        // also skipped by the next switch.
        double currencyAmount = 0;
        switch (evt.shopItem.Id)
        {
            case 2000:
            {
                currencyAmount = 1.99;
                break;
            }
            
            case 2001:
            {
                currencyAmount = 4.99;
                break;
            }
            
            case 2002:
            {
                currencyAmount = 9.99;
                break;
            }
            
            case 2003:
            {
                currencyAmount = 29.99;
                break;
            }
            
            case 2004:
            {
                currencyAmount = 49.99;
                break;
            }
            
            case 2005:
            {
                currencyAmount = 99.99;
                break;
            }
        }
        
        switch (evt.shopItem.Id)
        {
            case 2000:
            case 2001:
            case 2002:
            case 2003:
            case 2004:
            case 2005:
                // Records one purchase with a random transaction id from 1 to int.MaxValue − 1,
                // pairing PackCount as virtual "Gems" with the real USD amount. E.g. ID 2002 with
                // PackCount 100 reports 100 Gems and 9.99 USD.
                PlaynomicsPlugin.PlaynomicsInternal.instance.transaction(UnityEngine.Random.Range(1, int.MaxValue), TransactionType.IAP_PURCHASE, 
                    new[] {TransactionCurrency.createVirtual(evt.shopItem.PackCount, "Gems"), 
                    TransactionCurrency.createReal(currencyAmount, CurrencyType.USD)}, evt.shopItem.Name, 1);
                                    
                Debug.Log (string.Format ("[PlaynomicsManager] Transaction"));
                break;
                
            default:
                // We don't care about item changes at this time...
                break;
        }
    }

    public static void OnTutorialDone()
    {
        Debug.Log ("[PlaynomicsManager] Milestone TUTORIAL");
        MM.onEvent("login_2", string.Empty, string.Empty, string.Empty, string.Empty);
        PlaynomicsPlugin.PlaynomicsInternal.instance.milestone(434823750, "TUTORIAL");
    }

    public void onLevelUp(object sender, GameEvent e)
    {
        // An event of the wrong type is logged as an error and ignored.
        var evt = e as LevelUpEvent;
        if (evt == null)
        {
            UnityEngine.Debug.LogError("Cannot cast from GameEvent to LevelUpEvent");
            return;
        }
    
        // Only levels 1, 5, 10, 15 and 20 send a milestone, CUSTOM1 to CUSTOM5 in that order;
        // other levels do nothing.
        switch (evt.Level)
        {
        case 1:
            PlaynomicsPlugin.PlaynomicsInternal.instance.milestone(434823751, "CUSTOM1");
            Debug.Log (string.Format ("[PlaynomicsManager] Milestone. CUSTOM1"));
            break;
        
        case 5:
            PlaynomicsPlugin.PlaynomicsInternal.instance.milestone(434823752, "CUSTOM2");
            Debug.Log (string.Format ("[PlaynomicsManager] Milestone. CUSTOM2"));
            break;
        
        case 10:
            PlaynomicsPlugin.PlaynomicsInternal.instance.milestone(434823753, "CUSTOM3");
            Debug.Log (string.Format ("[PlaynomicsManager] Milestone. CUSTOM3"));
            break;
        
        case 15:
            PlaynomicsPlugin.PlaynomicsInternal.instance.milestone(434823754, "CUSTOM4");
            Debug.Log (string.Format ("[PlaynomicsManager] Milestone. CUSTOM4"));
            break;
        
        case 20:
            PlaynomicsPlugin.PlaynomicsInternal.instance.milestone(434823755, "CUSTOM5");
            Debug.Log (string.Format ("[PlaynomicsManager] Milestone. CUSTOM5"));
            break;
        }            
    }
}
