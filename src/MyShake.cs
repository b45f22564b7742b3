/*
 * Bobs the object up and down along its own up axis at speed units per second. It reverses
 * whenever local y passes distanceShake above or below the position recorded in Awake.
 */
using UnityEngine;

public class MyShake : MonoBehaviour
{
	private Transform trans;
    public bool startShake = true;
    public float rateShakeTime = 5f;
	public float speed = 80f;
	private float speedShake = 80f;
	public float distanceShake = 8f;
	private Vector3 originalPos;
	private Vector3 targetlPos;

    void Awake()
	{
        trans = transform;
		originalPos = trans.localPosition;
		targetlPos = originalPos + new Vector3(0f, 10f, 0f);
		speedShake = speed;
	}
	
	void Update()
	{	
        if(startShake){
			// The direction flips only after a bound is crossed, so the object can overshoot by
			// one frame's step.
			trans.localPosition += transform.up * speedShake * Time.deltaTime;
			if(trans.localPosition.y >= originalPos.y + distanceShake){
				speedShake = -1f * speed;
			}
			if(trans.localPosition.y <= originalPos.y - distanceShake){
				speedShake = speed;
			}
		}
		
		
		
	}
	

}
