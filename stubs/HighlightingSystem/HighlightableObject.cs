// Stand-in for the Highlighting System package's HighlightableObject (plain, see README): holds the highlight state, draws nothing.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	public bool constantly { get; private set; }
	public Color constantColor { get; private set; }
	public bool flashing { get; private set; }
	public Color flashingStartColor { get; private set; }
	public Color flashingEndColor { get; private set; }
	public float flashingFrequency { get; private set; }
	public bool occluder { get; private set; }

	public void ConstantSwitch()
	{
		constantly = !constantly;
	}

	public void ConstantSwitchImmediate()
	{
		constantly = !constantly;
	}

	public void ConstantOnImmediate(Color color)
	{
		constantColor = color;
		constantly = true;
	}

	public void FlashingOn(Color startColor, Color endColor, float frequency)
	{
		flashingStartColor = startColor;
		flashingEndColor = endColor;
		flashingFrequency = frequency;
		flashing = true;
	}

	public void OccluderOn()
	{
		occluder = true;
	}

	public void OccluderSwitch()
	{
		occluder = !occluder;
	}

	public void Off()
	{
		constantly = false;
		flashing = false;
	}
}
