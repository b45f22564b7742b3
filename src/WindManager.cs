/// <summary>
/// The wind: how strong it blows. It holds the value; nothing is blown in the stand-in.
/// </summary>
public class WindManager : MonoBehaviorSingleton<WindManager>
{
	public float windMagnitude;

	public void SetRelativeWindDirection(float relativeWindDirection)
	{
	}
}
