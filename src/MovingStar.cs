/*
 * A transition that moves a star in a straight line from Origin to Dest over TimeToEnd seconds,
 * growing its scale from MinScale to MaxScale and back. Awake adapts both scale bounds to the
 * screen and resets. SetValues recomputes both ends from two transforms and resets. Starting or
 * stopping resets the star to Origin at MinScale. The intro ends when a step carries the star past
 * Dest, detected by the squared distance growing, and the state then becomes Hide.
 */
using UnityEngine;

public class MovingStar : GUI3DTransition
{
	public Vector3 Origin;
	public Vector3 Dest;
	public float TimeToEnd = 1f;
	public Vector3 MinScale;
	public Vector3 MaxScale;

	private float lastDistance;
	private Vector3 pos;
	private Vector3 diff;
	private Vector3 speed;
	private Vector3 scale;
	private Vector3 scalingSpeed;
	private bool scalingUp = true;
	private bool adjusted;

	protected override void Awake()
	{
		base.Awake();

		MinScale = AdjustScale(MinScale);
		MaxScale = AdjustScale(MaxScale);
		Reset();
	}
	
	private void AdjustPositions()
	{
		// Converts positions from reference-screen units to the current screen; the adjusted flag
		// keeps a second call from scaling them again.
		if (adjusted || panel == null) return;
		adjusted = true;
		
		if (panel.AutoAdjustPosition)
		{
			// Example: x = 100 on a 1024-wide reference becomes 200 on a 2048-wide screen.
			Origin.x = Origin.x / panel.ReferenceScreenWidth  * Screen.width;
			Origin.y = Origin.y / panel.ReferenceScreenHeight * Screen.height;
			Dest.x = Dest.x / panel.ReferenceScreenWidth  * Screen.width;
			Dest.y = Dest.y / panel.ReferenceScreenHeight * Screen.height;
		}
	}
	
	private Vector3 AdjustScale(Vector3 scale)
	{
		if (panel.AutoAdjustScale != GUI3DAdjustScale.None)
		{
			// A screen of exactly the reference size returns the scale unchanged.
			if (Screen.width  != panel.ReferenceScreenWidth || 
			    Screen.height != panel.ReferenceScreenHeight)
			{
				float refMod = 0f;
				float curMod = 0f;
				
				switch (panel.AutoAdjustScale)
				{
					case GUI3DAdjustScale.Stretch:
						scale.x = scale.x / panel.ReferenceScreenWidth * Screen.width;
						scale.y = scale.y / panel.ReferenceScreenHeight * Screen.height;
						break;
						
					case GUI3DAdjustScale.StretchHorizontal:
						scale.x = scale.x / panel.ReferenceScreenWidth * Screen.width;
						break;
						
					case GUI3DAdjustScale.StretchVertical:
						scale.y = scale.y / panel.ReferenceScreenHeight * Screen.height;
						break;
						
					case GUI3DAdjustScale.StretchAverageToFitAspect:
						// Uses the mean of width and height: a 1024x768 reference (896) on a
						// 2048x1536 screen (1792) doubles the scale.
						refMod = (panel.ReferenceScreenWidth + panel.ReferenceScreenHeight) * 0.5f;
						curMod = (Screen.width + Screen.height) * 0.5f;
						
						scale.x = scale.x / refMod * curMod;
						scale.y = scale.y / refMod * curMod;
						break;
						
					case GUI3DAdjustScale.StretchMaxToFitAspect:
						// Uses the longer side of each screen.
						refMod = Mathf.Max(panel.ReferenceScreenWidth, panel.ReferenceScreenHeight);
						curMod = Mathf.Max(Screen.width, Screen.height);
						
						scale.x = scale.x / refMod * curMod;
						scale.y = scale.y / refMod * curMod;
						break;
						
					case GUI3DAdjustScale.StretchMinToFitAspect:
						// Uses the shorter side of each screen.
						refMod = Mathf.Min(panel.ReferenceScreenWidth, panel.ReferenceScreenHeight);
						curMod = Mathf.Min(Screen.width, Screen.height);
						
						scale.x = scale.x / refMod * curMod;
						scale.y = scale.y / refMod * curMod;
						break;
				}
			}
		}
		
		return scale;
	}
	
	protected override void OnResetTransition()
	{
		pos = Origin;
		diff = Dest - pos;
		// z is zeroed so depth counts toward neither distance nor speed.
		diff.z = 0;
		lastDistance = diff.sqrMagnitude;
		
		// With TimeToEnd at 0 or less, speed and scalingSpeed keep their previous values.
		if (TimeToEnd > 0)
		{
			speed = diff / TimeToEnd;
			// Doubled because the scale goes up and comes back within the travel time, reaching
			// MaxScale at half of TimeToEnd.
			scalingSpeed = (MaxScale - MinScale) / TimeToEnd * 2f;
			scalingSpeed.z = 0;
		}
		
		transform.position = pos;
		transform.localScale = scale = MinScale;
		scalingUp = true;
	}

	protected override void OnStartTransition()
	{
		Reset();
		CurrentState = States.Intro;
	}

	protected override void OnStopTransition()
	{
		Reset();
		CurrentState = States.Hide;
	}

	protected override void OnUpdate()
	{
		switch (CurrentState)
		{
		case States.Intro:
			pos += speed * deltaTime;
			diff = Dest - pos;
			diff.z = 0;
			float newMag = diff.sqrMagnitude;
			// Squared distance only grows once the star has passed Dest, so this ends the intro;
			// it relies on speed pointing toward Dest.
			if (lastDistance < newMag)
			{
				Reset();
				// pos is set after Reset so the transform write below leaves the star on Dest.
				pos = Dest;
				StopTransition();
				CurrentState = States.Hide;
			}
			else
			{
				lastDistance = newMag;
				
				scale += scalingSpeed * deltaTime;
				
				if (scalingUp)
				{
					// Only x is checked against the bounds, so all scaled axes are assumed to grow
					// together.
					if (scale.x >= MaxScale.x)
					{
						scale = MaxScale;
						scalingSpeed *= -1;
						scalingUp = false;
					}
				}
				else
				{
					if (scale.x <= MinScale.x)
					{
						// On the way down the scale is held at MinScale with z set to 1;
						// scalingSpeed stays negative, so each later frame subtracts and clamps
						// again.
						scale = MinScale;
						scale.z = 1;
					}
				}
			}
			
			transform.position = pos;
			transform.localScale = scale;
			break;
		}
	}

	public void SetValues(Transform origin, Transform dest)
	{
		// Places a point in the grandparent's space: local position times the parent's x scale,
		// plus the parent's and grandparent's local positions; both transforms need two parent
		// levels.
		Origin = origin.localPosition*origin.parent.localScale.x + origin.parent.transform.localPosition + origin.parent.parent.localPosition;
		Dest = dest.localPosition * dest.parent.localScale.x + dest.parent.transform.localPosition + dest.parent.parent.localPosition;
		Origin.z = 0;
		Dest.z = 0;
		Reset();
	}
}
