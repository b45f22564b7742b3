using UnityEngine;

/// <summary>
/// A sliding menu panel that, once shown, can also be expanded by ExpandOffset and collapsed back
/// (ToggleExpanded). Show and Collapsed stand at the same place.
/// </summary>
public class GUI3DMenuSlideTransition : GUI3DSlideTransition
{
	public Vector3 ExpandOffset = new Vector3(300f, 0f, 0f);
	public float ExpandTime = 0.3f;

	private float expand;

	protected override void Awake()
	{
		base.Awake();
		Running = true;
	}

	/// <summary>
	/// Expands a collapsed (or shown) panel, collapses an expanded one.
	/// </summary>
	public void ToggleExpanded()
	{
		if (CurrentState == States.Expanded || CurrentState == States.Expanding)
		{
			CurrentState = States.Collapsing;
		}
		else
		{
			CurrentState = States.Expanding;
		}
		Running = true;
	}

	protected override void OnResetTransition()
	{
		expand = 0f;
	}

	protected override void OnUpdate()
	{
		if (CurrentState == States.Expanding || CurrentState == States.Collapsing)
		{
			float step = ExpandTime > 0f ? deltaTime / ExpandTime : 1f;
			if (CurrentState == States.Expanding)
			{
				expand = Mathf.Min(1f, expand + step);
				if (expand >= 1f)
				{
					CurrentState = States.Expanded;
				}
			}
			else
			{
				expand = Mathf.Max(0f, expand - step);
				if (expand <= 0f)
				{
					CurrentState = States.Collapsed;
				}
			}
			SetProgress(Progress);
		}
		else
		{
			base.OnUpdate();
		}
		// Kept running at rest too, so derived panels can follow others every frame.
		Running = true;
	}

	protected override void SetProgress(float t)
	{
		base.SetProgress(t);
		transform.localPosition += ExpandOffset * expand;
	}
}
