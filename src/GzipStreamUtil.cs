/// <summary>
/// Set-up of the gzip streams (SharpZipLib) that pack the saved game. On .NET they need none, so
/// Init, called by the GameData constructor, has nothing to do.
/// </summary>
public class GzipStreamUtil
{
	public static void Init()
	{
	}
}
