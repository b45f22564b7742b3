/*
 * Moves the object in a straight line from Origin to Dest at constant velocity, so the trip takes
 * TimeToEnd seconds; starting the transition calls Reset and sets the Intro state. SetValues
 * stores new endpoints with z zeroed and clears adjusted, so the next reset rescales them once.
 * The move ends when the squared distance to Dest grows, meaning the marker has passed it, and the
 * marker then snaps to Dest and stops.
 */
using UnityEngine;

// ///////////////////////////////////////////////
//
public class MarkerMoveTransition : GUI3DTransition 
{
	public float TimeToEnd = 1f;
	public Vector3 Origin;
	public Vector3 Dest;
	
	private float lastDistance;
	
	
	private Vector3 pos;
	private Vector3 diff;
	
	private Vector3 speed;
	
	private bool adjusted;
	
	// ///////////////////////////////////////////////
	//
	protected override void Awake()
	{
		base.Awake();
	}
	
	// /////////////////////////////////////////////////////
	//
	private void AdjustPositions()
	{
		if(adjusted || panel == null)
			return;
		
		adjusted = true;
		
		if(panel.AutoAdjustPosition)
		{
			// Endpoints are authored for the panel's reference resolution: Origin.x 100 with
			// ReferenceScreenWidth 1024 becomes 200 on a 2048-wide screen.
			Origin.x = Origin.x / panel.ReferenceScreenWidth * Screen.width;
			Origin.y = Origin.y / panel.ReferenceScreenHeight * Screen.height;
			
			Dest.x = Dest.x / panel.ReferenceScreenWidth * Screen.width;
			Dest.y = Dest.y / panel.ReferenceScreenHeight * Screen.height;
		}
	}
	
	// ////////////////////////////////////////
	//
	protected override void OnResetTransition()
	{
		AdjustPositions();
		transform.localPosition = Origin;
		pos = Origin;
		
		diff = Dest - pos;
		diff.z = 0f;
		lastDistance = diff.sqrMagnitude;
		
		// When TimeToEnd is zero or less, speed keeps its previous value.
		if(TimeToEnd > 0f)
			speed = diff / TimeToEnd;
		
		transform.localPosition = pos;
	}
	
	// /////////////////////////////////////////
	//
	protected override void OnStartTransition()
	{
		Reset();
		CurrentState = States.Intro;
	}
	
	// /////////////////////////////////////////
	//
	protected override void OnStopTransition()
	{
	}
	
	// ////////////////////////////////////////
	//
	protected override void OnUpdate()
	{
		if(CurrentState != States.Hide && CurrentState != States.Show)
		{
			pos += speed * deltaTime;
			
			diff = Dest - pos;
			diff.z = 0f;
			
			float distance = diff.sqrMagnitude;
			
			if(lastDistance < distance)
			{
				CurrentState = States.Show;
				pos = Dest;
				StopTransition();
			}
			else
			{
				lastDistance = distance;
			}			
			
			transform.localPosition = pos;
		}
	}
	
	// ///////////////////////////////////////////
	//
	public void SetValues(Vector3 origin, Vector3 dest)
	{
		Origin = origin;
		Dest = dest;
		adjusted = false;
		Origin.z = 0f;
		Dest.z = 0f;
		transform.localPosition = Origin;
		pos = Origin;
	}
}
