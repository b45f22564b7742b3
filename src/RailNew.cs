using UnityEngine;

/// <summary>
/// A rail the avatar can grind on. Its spline runs along the top of the rail, in the rail's own
/// space; meshSize is the thickness of the rail. When the avatar touches it, the contact point is
/// kept so the grind can start from the nearest point of the spline.
/// </summary>
public class RailNew : MonoBehaviour
{
	public Spline spline = new Spline();
	public float meshSize = 0.5f;

	private Vector3 contactPoint;

	public void OnCollisionEnterWithAvatar(Vector3 point)
	{
		contactPoint = transform.InverseTransformPoint(point);
	}

	/// <summary>
	/// Distance along the spline from its start to the point of it nearest to the last contact.
	/// </summary>
	public float GetDistanceFromContactPoint()
	{
		float bestSqrDistance = float.MaxValue;
		float bestDistance = 0f;
		float distance = 0f;
		Vector3[] points = spline.points;
		for (int i = 0; i + 1 < points.Length; i++)
		{
			Vector3 step = points[i + 1] - points[i];
			float t = Mathf.Clamp01(Vector3.Dot(contactPoint - points[i], step) / step.sqrMagnitude);
			float sqrDistance = (contactPoint - (points[i] + step * t)).sqrMagnitude;
			if (sqrDistance < bestSqrDistance)
			{
				bestSqrDistance = sqrDistance;
				bestDistance = distance + step.magnitude * t;
			}
			distance += step.magnitude;
		}
		return bestDistance;
	}

	public float GetMeshSize()
	{
		return meshSize;
	}
}
