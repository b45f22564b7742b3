/// <summary>
/// The early start of a run (a boost from the start line, GameLogic.EarlyStart). It keeps nothing
/// from one run to the next, so a new run has nothing to reset here.
/// </summary>
public class EarlyStartManager : MonoBehaviorSingleton<EarlyStartManager>
{
	public void Reset()
	{
	}
}
