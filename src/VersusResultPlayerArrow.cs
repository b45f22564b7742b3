/*
 * Bobs the object along direction around its starting local position.
 */
using UnityEngine;

public class VersusResultPlayerArrow : MonoBehaviour 
{
	private Transform trans;
	private Vector3 startPosition;
	
	public Vector3 direction = Vector3.right;
	public float speed = 40.0f;
	public float length = 5.0f;
	
	public void Awake()
	{
		this.trans = this.transform;
		this.startPosition = this.trans.localPosition;
	}
	
	public void Update()
	{
		// The offset runs from -length to +length; with speed 40 and length 5, one sweep takes
		// 0.25 s.
		this.trans.localPosition = this.startPosition + this.direction * (Mathf.PingPong(Time.time * this.speed, this.length * 2.0f) - this.length);
	}
}
