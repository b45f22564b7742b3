using System;
using UnityEngine;

/// <summary>
/// A line through points, taken as straight pieces from one point to the next.
/// </summary>
[Serializable]
public class Spline
{
	public Vector3[] points = new Vector3[0];

	public float CalculateLength()
	{
		float length = 0f;
		for (int i = 0; i + 1 < points.Length; i++)
		{
			length += Vector3.Distance(points[i], points[i + 1]);
		}
		return length;
	}
}
