// Stand-in for the Highlighting System package's HighlightableObject (plain, see README): draws nothing.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	public void ConstantSwitch()
	{
	}

	public void ConstantSwitchImmediate()
	{
	}

	public void ConstantOnImmediate(Color color)
	{
	}

	public void FlashingOn(Color startColor, Color endColor, float frequency)
	{
	}

	public void OccluderOn()
	{
	}

	public void OccluderSwitch()
	{
	}

	public void Off()
	{
	}
}
