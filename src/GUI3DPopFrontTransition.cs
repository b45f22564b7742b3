using UnityEngine;

/// <summary>
/// Pops the object to the front: its scale goes from StartScale to EndScale on the intro and back
/// on the outro. EndScale is the scale the object has in the scene unless set.
/// </summary>
public class GUI3DPopFrontTransition : GUI3DTransition
{
	private Vector3 startScale = Vector3.zero;
	private Vector3 endScale;
	private bool endScaleSet;

	public Vector3 StartScale
	{
		get { return startScale; }
		set { startScale = value; }
	}

	public Vector3 EndScale
	{
		get { return endScale; }
		set
		{
			endScale = value;
			endScaleSet = true;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		TakeScale();
	}

	protected override void SetProgress(float t)
	{
		TakeScale();
		transform.localScale = Vector3.Lerp(startScale, endScale, t);
	}

	private void TakeScale()
	{
		if (!endScaleSet)
		{
			endScaleSet = true;
			endScale = transform.localScale;
		}
	}
}
