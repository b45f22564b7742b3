using UnityEngine;

/// <summary>
/// A bar filled to Progress percent (0 to 100). The fill is the Bar object, scaled along x.
/// </summary>
public class GUI3DProgressBar : GUI3DObject
{
	public int progress;
	public GUI3DObject Bar;
	public Color barColor = Color.white;

	public int Progress
	{
		get { return progress; }
		set
		{
			progress = Mathf.Clamp(value, 0, 100);
			if (Bar != null)
			{
				Vector3 scale = Bar.transform.localScale;
				scale.x = progress / 100f;
				Bar.transform.localScale = scale;
			}
		}
	}

	public Color Color
	{
		get { return barColor; }
	}

	public void SetColor(Color value)
	{
		barColor = value;
		if (Bar != null)
		{
			Bar.color = value;
			if (Bar.renderer != null)
			{
				Bar.renderer.material.color = value;
			}
		}
	}
}
