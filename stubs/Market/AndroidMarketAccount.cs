// Stand-in for the Beloid market account plugin's AndroidMarketAccount (plain, see README): there is no account, so the name is empty.
// Global namespace: SolnoLioDataStore.cs calls it without a using.
public class AndroidMarketAccount
{
	public static string GetUserName()
	{
		return string.Empty;
	}
}
