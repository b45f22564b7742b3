// Stand-in for the Amazon GameCircle plugin's AGSClient (plain, see README): shows no pop-ups.
public class AGSClient
{
	public static void SetPopUpLocation(GameCirclePopupLocation location)
	{
	}
}
