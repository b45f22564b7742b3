/// <summary>
/// Holds the current daily offer and stores it in PlayerPrefsWrapper under "CurrentOffer". The
/// offer's ASCII text is XOR-encrypted with the key, then base64-encoded, and loading reverses
/// these steps. The offer is loaded once at Initialize.
/// </summary>
public class SalesManager : MonoBehaviorSingletonCreate<SalesManager>
{
	private DailyOfferInfo currentSale = null;
    private string key = "XOR_KEY_PLACEHOLDER";

    public DailyOfferInfo CurrentSale
	{
		get { return currentSale; }
	}

	protected override void Initialize ()
	{
		// Keeps the manager and its loaded offer alive across scene loads.
		DontDestroyOnLoad (this);
		LoadCurrentSale ();
	}

	public void SetDailyOffer (DailyOfferInfo info)
	{
		currentSale = info;
		SaveCurrentSale ();
	}
	
	/// <summary>
	/// Returns true only when a stored offer exists and has not expired. Otherwise currentSale ends
	/// as null.
	/// </summary>
	private bool LoadCurrentSale()
	{
		currentSale = null;
		string offerString = PlayerPrefsWrapper.GetString("CurrentOffer", string.Empty);
		if (offerString != string.Empty)
		{
			byte[] b64Bytes = StringUtil.DecodeFrom64ToByteArray(offerString);
			byte[] bytes = XOREncryption.Decrypt(b64Bytes, key);

            string jxString = System.Text.Encoding.ASCII.GetString(bytes);
			currentSale = new DailyOfferInfo(jxString);
			if (!currentSale.HasExpired())
			{
				return true;
			}
			else {
				currentSale = null;
			}
		}
		return false;
	}
	
	private void SaveCurrentSale()
	{
		// Requires currentSale to be set, because it stores that offer's dailyOfferString.
		string offerString = currentSale.dailyOfferString;
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(offerString);
        byte[] encrypted = XOREncryption.Encrypt(bytes, key);
        string b64 = StringUtil.EncodeTo64(encrypted);
		PlayerPrefsWrapper.SetString("CurrentOffer", b64);
	}
}
