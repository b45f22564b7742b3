/*
 * Detects horizontal swipes and raises the static SlideRightEvent or SlideLeftEvent. On Android it
 * follows the first touch, elsewhere the left mouse button. In both cases it compares the
 * horizontal travel between press and release with minDeltaPos, and vertical travel is ignored.
 */
using UnityEngine;
using System;

public class TouchControl : MonoBehaviour {

	/// <summary>
	/// These are static, so subscribers attach without a reference to an instance; each is checked
	/// for null before it is raised.
	/// </summary>
	public static Action SlideRightEvent;
	public static Action SlideLeftEvent;

	private Vector2 beginPos;
	private Vector2 endPos;
	private Vector2 deltaPos;

	private string str;

	/// <summary>
	/// Minimum horizontal travel in screen pixels. A release 80 to the right of the press raises
	/// SlideRightEvent, while a travel of 40 raises nothing.
	/// </summary>
	private float minDeltaPos = 60f;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// On Android with a touch down, only touch 0 is read and the mouse branch is skipped for
		// that frame.
		if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				beginPos = Input.GetTouch(0).position;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				deltaPos = Input.GetTouch(0).deltaPosition;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				endPos = Input.GetTouch(0).position;
				// Travel is measured from the Began position of the same touch; equal to the
				// threshold counts as no swipe.
				if ((endPos - beginPos).x > minDeltaPos)
				{
					str = minDeltaPos + "向右滑动" + (endPos - beginPos).x;
					if (SlideRightEvent != null)
					{
						SlideRightEvent();
					}

				}
				else if ((endPos - beginPos).x < -minDeltaPos)
				{
					str = minDeltaPos + "向左滑动" + (endPos - beginPos).x;
					if (SlideLeftEvent != null)
					{
						SlideLeftEvent();
					}
				}

			}
		}
		else
		{

			if (Input.GetMouseButtonDown(0))
			{
				beginPos = Input.mousePosition;
			}

			if (Input.GetMouseButtonUp(0))
			{
				endPos = Input.mousePosition;
				if ((endPos - beginPos).x > minDeltaPos)
				{
					str = minDeltaPos + "向右滑动" + (endPos - beginPos).x;
					if (SlideRightEvent != null)
					{
						SlideRightEvent();
					}
					
				}
				else if ((endPos - beginPos).x < -minDeltaPos)
				{
					str = minDeltaPos + "向左滑动" + (endPos - beginPos).x;
					if (SlideLeftEvent != null)
					{
						SlideLeftEvent();
					}
				}
				
			}
		}
	}
		
	void OnGUI1()
	{
	}
}
