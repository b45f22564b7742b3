/*
 * Unity component with an inspector-editable FrameFreq of 30 and an empty Start.
 */
using UnityEngine;

public class GCManager : MonoBehaviour
{
	public int FrameFreq = 30;

	private void Start()
	{
	}
}
