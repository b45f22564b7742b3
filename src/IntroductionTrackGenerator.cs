/// <summary>
/// The track of the opening cutscene. Its first segment is the intro segment, where the cutscene
/// is placed; the track goes on like any other after it.
/// </summary>
public class IntroductionTrackGenerator : TrackGenerator
{
	public Segment GetIntroSegment()
	{
		return segments[0];
	}
}
