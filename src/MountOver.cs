/// <summary>
/// Chooses whether an object follows a straight line or a spline.
/// </summary>
public enum MountOver
{
	LINE = 0,
	SPLINE = 1
}
