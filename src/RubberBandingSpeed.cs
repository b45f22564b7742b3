/// <summary>
/// Rubber-banding speeds: NONE -1, then VERY_SLOW 0 up to VERY_FAST 4.
/// </summary>
public enum RubberBandingSpeed
{
	NONE = -1,
	VERY_SLOW = 0,
	SLOW,
	NORMAL,
	FAST,
	VERY_FAST
};
