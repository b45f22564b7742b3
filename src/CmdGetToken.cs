/// <summary>
/// The backend's token request. The backend is not part of this build, so no token request is
/// ever in flight.
/// </summary>
public class CmdGetToken
{
	public static bool IsWaiting()
	{
		return false;
	}
}
