using UnityEngine;

/// <summary>
/// A slide that overshoots its place and bounces back into it at the end of the intro.
/// </summary>
public class GUI3DSlideBounceTransition : GUI3DSlideTransition
{
	public float Bounce = 0.1f;

	protected override float Ease(float t)
	{
		// Reaches 1 + Bounce at 80% of the way, then settles on 1.
		if (t < 0.8f)
		{
			return t / 0.8f * (1f + Bounce);
		}
		return 1f + Bounce * (1f - (t - 0.8f) / 0.2f);
	}
}
