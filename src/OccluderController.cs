/*
 * Draws an on-screen button 220 pixels left of the right edge that toggles the inherited
 * highlightable object as an occluder.
 */
using UnityEngine;

public class OccluderController : HighlightingController 
{
	private int ox = -220;
	private int oy = 20;

	void OnGUI()
	{
		float x = Screen.width + ox;
		GUI.Label(new Rect(x, oy, 500, 100), "Occluder (moving wall) controls:");
		if (GUI.Button(new Rect(x, oy+30, 200, 30), "Toggle Occluder"))
			ho.OccluderSwitch();
		
	}

}
