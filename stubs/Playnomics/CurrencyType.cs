// Stand-in for the Playnomics analytics plugin's CurrencyType (plain, see README).
namespace PlaynomicsPlugin
{
	public enum CurrencyType
	{
		USD
	}
}
