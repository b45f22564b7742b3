/*
 * Draws a red gizmo path through this object and its children using iTween.
 */
using UnityEngine;

public class DrawPath : MonoBehaviour {

	public Transform[] points;
	public GameObject target;
	public int moveID;

	void Awake()
	{
		// GetComponentsInChildren also returns this object's own transform, so it is the first
		// point.
		points = transform.GetComponentsInChildren<Transform>();
	}
	void OnDrawGizmos()
	{
		iTween.DrawPath(points, Color.red);
	}
}
