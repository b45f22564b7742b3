/*
 * Scrolls two backgrounds upward at Speed units per second, stacked one scaled height apart. Each
 * one wraps down by two heights once it reaches one height, so they take turns covering the view.
 */
using UnityEngine;

public class LoopedBackground : MonoBehaviour 
{
	public GUI3DObject Background1;
	public GUI3DObject Background2;
	
	public float Speed = 300;
	
	private Vector3 pos1;
	private Vector3 pos2;
	
	private void Awake()
	{
		pos1 = Background1.transform.position;
		
		pos2 = pos1;
		// Height is ObjectSize.y times the background's Y scale and this object's Y scale; with a
		// height of 100, a background reaching 100 jumps to -100.
		pos2.y -= ( Background1.ObjectSize.y * Background1.transform.localScale.y )* transform.localScale.y;
	}
	
	private void Update()
	{	
		pos1.y += Speed * Time.deltaTime;
		pos2.y += Speed * Time.deltaTime;
		
		if (pos1.y >= (Background1.ObjectSize.y*Background1.transform.localScale.y)* transform.localScale.y)
		{
			pos1.y -= (Background1.ObjectSize.y*Background1.transform.localScale.y) * 2 * transform.localScale.y;
		}
		if (pos2.y >= (Background2.ObjectSize.y*Background2.transform.localScale.y)* transform.localScale.y)
		{
			pos2.y -= (Background2.ObjectSize.y*Background2.transform.localScale.y) * 2 * transform.localScale.y;
		}

		Background1.transform.position = pos1;
		Background2.transform.position = pos2;
	}
}
