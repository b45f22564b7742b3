using UnityEngine;

/// <summary>
/// Slides the object in from HideOffset (relative to where it stands in the scene) on the intro and
/// back out on the outro.
/// </summary>
public class GUI3DSlideTransition : GUI3DTransition
{
	public Vector3 HideOffset = new Vector3(0f, -1000f, 0f);

	private Vector3 shownPosition;
	private bool positionTaken;

	protected override void Awake()
	{
		base.Awake();
		TakePosition();
	}

	protected override void SetProgress(float t)
	{
		TakePosition();
		transform.localPosition = shownPosition + HideOffset * (1f - Ease(t));
	}

	/// <summary>
	/// Shape of the motion over the progress, 0 to 1.
	/// </summary>
	protected virtual float Ease(float t)
	{
		return 1f - (1f - t) * (1f - t);
	}

	private void TakePosition()
	{
		if (!positionTaken)
		{
			positionTaken = true;
			shownPosition = transform.localPosition;
		}
	}
}
