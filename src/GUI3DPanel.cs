using UnityEngine;

/// <summary>
/// A group of interface objects laid out for a reference screen size. On Awake, when the screen is
/// not that size, AutoAdjustPosition moves its children's local positions to the same place on the
/// real screen, and AutoAdjustScale scales the panel as its mode says.
/// </summary>
public class GUI3DPanel : MonoBehaviour
{
	public bool autoAdjustPosition;
	public GUI3DAdjustScale autoAdjustScale = GUI3DAdjustScale.None;
	public int referenceScreenWidth = 1280;
	public int referenceScreenHeight = 720;

	public bool AutoAdjustPosition
	{
		get { return autoAdjustPosition; }
	}

	public GUI3DAdjustScale AutoAdjustScale
	{
		get { return autoAdjustScale; }
	}

	public int ReferenceScreenWidth
	{
		get { return referenceScreenWidth; }
	}

	public int ReferenceScreenHeight
	{
		get { return referenceScreenHeight; }
	}

	private void Awake()
	{
		if (Screen.width == referenceScreenWidth && Screen.height == referenceScreenHeight)
		{
			return;
		}
		float sx = (float)Screen.width / referenceScreenWidth;
		float sy = (float)Screen.height / referenceScreenHeight;
		if (autoAdjustPosition)
		{
			foreach (Transform child in transform)
			{
				Vector3 pos = child.localPosition;
				pos.x *= sx;
				pos.y *= sy;
				child.localPosition = pos;
			}
		}
		Vector3 scale = transform.localScale;
		switch (autoAdjustScale)
		{
			case GUI3DAdjustScale.Stretch:
				scale.x *= sx;
				scale.y *= sy;
				break;
			case GUI3DAdjustScale.StretchHorizontal:
				scale.x *= sx;
				break;
			case GUI3DAdjustScale.StretchVertical:
				scale.y *= sy;
				break;
			case GUI3DAdjustScale.StretchMaxToFitAspect:
				scale *= Mathf.Max(Screen.width, Screen.height) / (float)Mathf.Max(referenceScreenWidth, referenceScreenHeight);
				break;
			case GUI3DAdjustScale.StretchMinToFitAspect:
				scale *= Mathf.Min(Screen.width, Screen.height) / (float)Mathf.Min(referenceScreenWidth, referenceScreenHeight);
				break;
			case GUI3DAdjustScale.StretchAverageToFitAspect:
				scale *= (Screen.width + Screen.height) / (float)(referenceScreenWidth + referenceScreenHeight);
				break;
		}
		transform.localScale = scale;
	}
}
