/*
 * Spins the object every frame at speedX, speedY and speedZ degrees per second around its own
 * axes.
 */
using UnityEngine;

public class RotationController : MonoBehaviour {

	private Transform tr;

	public float speedX = 20;
	public float speedY = 30;
	public float speedZ = 40;

	void Awake () 
	{
		tr = GetComponent<Transform>();
	}

	// Update is called once per frame
	void Update () 
	{
		tr.Rotate(speedX * Time.deltaTime, speedY * Time.deltaTime, speedZ * Time.deltaTime);
	}
}
