/*
 * Pulses the object's scale. From StartScale it grows with ever-rising speed until any axis
 * reaches EndScale, then it snaps to EndScale and shrinks at MaxSpeed until Acceleration turns it
 * back to growing.
 */
using UnityEngine;

// ////////////////////////////////////////////////
//
public class MarkerScaler : MonoBehaviour 
{
	public Vector3 StartScale = Vector3.one;
	public Vector3 EndScale = new Vector3(1.5f, 1.5f, 1.5f);
	public float Acceleration = 1f;
	public Vector3 MaxSpeed = Vector3.one;
	
	private Vector3 speed;
	private Vector3 scale;
	
	// ////////////////////////////////////////////////
	//
	void OnEnable()
	{
		scale = transform.localScale;
		scale = StartScale;
	}
	
	// ////////////////////////////////////////////////
	//
	void Update()
	{
		speed += Vector3.one * Acceleration * Time.deltaTime;
		scale += speed * Time.deltaTime;
		
		if(scale.x >= EndScale.x || scale.y >= EndScale.y || scale.z >= EndScale.z)
		{
			scale = EndScale;
			speed = -MaxSpeed;
		}
		
		transform.localScale = scale;
	}
}
