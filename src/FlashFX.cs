/// <summary>
/// The full-screen flash. Nothing in the game starts a flash, so a new run has nothing to clear
/// here.
/// </summary>
public class FlashFX : MonoBehaviorSingleton<FlashFX>
{
	public void Reset()
	{
	}
}
