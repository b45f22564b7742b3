// Stand-in for the Amazon GameCircle plugin's AGSWhispersyncClient (plain, see README): no cloud; nothing leaves the machine.
public class AGSWhispersyncClient
{
	public static void Synchronize()
	{
	}
}
