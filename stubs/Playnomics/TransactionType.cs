// Stand-in for the Playnomics analytics plugin's TransactionType (plain, see README).
namespace PlaynomicsPlugin
{
	public enum TransactionType
	{
		IAP_PURCHASE
	}
}
