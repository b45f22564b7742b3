/*
 * Moves the object back and forth around its world position at Awake along the chosen axes,
 * offsetting it by amplitude times the sine of a counter that grows 1.2 per second. One full swing
 * takes about 5.2 s.
 */
using UnityEngine;

public class WallMovementController : MonoBehaviour {

	public bool moveX, moveY, moveZ;
	public Vector3 amplitude = Vector3.one;

	private Transform tr;

	private float counter;

	private Vector3 initialOffsets;


	void Awake () 
	{
		tr = GetComponent<Transform>();
		initialOffsets = tr.position;
		counter = 0f;
	}
	

	void Update () 
	{
		counter += Time.deltaTime * 1.2f;
		var pos = new Vector3(
			moveX ? initialOffsets.x + amplitude.x * Mathf.Sin(counter) : initialOffsets.x,
			moveY ? initialOffsets.y + amplitude.y * Mathf.Sin(counter) : initialOffsets.y,
			moveZ ? initialOffsets.z + amplitude.z * Mathf.Sin(counter) : initialOffsets.z);
		// The position is set absolutely every frame, so axes that are not selected stay pinned to
		// their starting value.
		tr.position = pos;
	}
}
