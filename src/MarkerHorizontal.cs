/*
 * Swings the object's local x back and forth. OnEnable places it at StartPos, negated when Invert
 * is set, and Update accelerates it toward EndPos. On reaching EndPos it is clamped and thrown
 * back at MaxSpeed until acceleration turns it around again; speed is not reset on enable.
 */
using UnityEngine;

// ////////////////////////////////////////////////
//
public class MarkerHorizontal : MonoBehaviour 
{
	public float StartPos = -310;
	public float EndPos = -210;
	public float Acceleration = 100;
	public float MaxSpeed = 500;
	public bool Invert;
	
	private float speed;
	private Vector3 pos;
	
	// ////////////////////////////////////////////////
	//
	void OnEnable()
	{
		pos = transform.localPosition;
		pos.x = StartPos * (Invert?-1:1);
	}
	
	// ////////////////////////////////////////////////
	//
	void Update()
	{
		speed += Acceleration * (Invert?-1:1) * Time.deltaTime;
		pos.x += speed * Time.deltaTime;
		
		if(Invert)
		{
			if(pos.x <= -EndPos)
			{
				pos.x = -EndPos;
				speed = MaxSpeed;
			}
		}
		else
		{
			if(pos.x >= EndPos)
			{
				pos.x = EndPos;
				speed = -MaxSpeed;
			}
		}
		
		transform.localPosition = pos;
	}
}
