/// <summary>
/// Remembers the single-player versus stage whose "available" popup was shown last (-1: none).
/// </summary>
public class VersusSinglePlayerAvailableEvaluator
{
	public static int lastStageAvailableShown = -1;
}
