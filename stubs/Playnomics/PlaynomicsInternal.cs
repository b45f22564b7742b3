// Stand-in for the Playnomics analytics plugin's PlaynomicsInternal (plain, see README): sends nothing.
namespace PlaynomicsPlugin
{
	public class PlaynomicsInternal
	{
		private static readonly PlaynomicsInternal single = new PlaynomicsInternal();

		public static PlaynomicsInternal instance
		{
			get { return single; }
		}

		public void startPlaynomics(long applicationId, string userId)
		{
		}

		public void userInfo(string country, string subdivision, SexEnum sex, int birthYear, string source, string sourceCampaign, string sourceUser, long installTime)
		{
		}

		public void transaction(long transactionId, TransactionType type, TransactionCurrency[] currencies, string itemId, int quantity)
		{
		}

		public void milestone(long milestoneId, string milestoneName)
		{
		}
	}
}
