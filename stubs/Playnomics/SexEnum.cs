// Stand-in for the Playnomics analytics plugin's SexEnum (plain, see README).
namespace PlaynomicsPlugin
{
	public enum SexEnum
	{
		MALE,
		FEMALE,
		UNKNOWN
	}
}
