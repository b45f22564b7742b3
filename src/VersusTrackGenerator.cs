/// <summary>
/// The track of a versus race: laid like any track, with the start and end flags of the race at
/// fixed distances along it.
/// </summary>
public class VersusTrackGenerator : TrackGenerator
{
	private static VersusTrackGenerator instance;

	public float startFlagPosition = 50f;
	public float endFlagPosition = 3000f;

	public static VersusTrackGenerator Instance
	{
		get { return instance; }
	}

	public float StartFlagPosition
	{
		get { return startFlagPosition; }
	}

	public float EndFlagPosition
	{
		get { return endFlagPosition; }
	}

	private void Awake()
	{
		instance = this;
	}
}
