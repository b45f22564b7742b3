// Stand-in for the Playnomics analytics plugin's TransactionCurrency (plain, see README): nothing is sent, so it holds nothing.
namespace PlaynomicsPlugin
{
	public class TransactionCurrency
	{
		public static TransactionCurrency createReal(double amount, CurrencyType currency)
		{
			return new TransactionCurrency();
		}

		public static TransactionCurrency createVirtual(int amount, string currency)
		{
			return new TransactionCurrency();
		}
	}
}
