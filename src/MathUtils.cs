using UnityEngine;

/// <summary>
/// Vector, plane and damping helpers.
/// </summary>
public class MathUtils
{
	/// <summary>
	/// Signed distance from point to the plane through planePoint with the given normal; positive
	/// on the side the normal points to.
	/// </summary>
	public static float PointPlaneDistance(Vector3 point, Vector3 planeNormal, Vector3 planePoint)
	{
		return Vector3.Dot(planeNormal, point - planePoint);
	}

	/// <summary>
	/// The point moved onto the plane along the normal.
	/// </summary>
	public static Vector3 PointPlaneProjection(Vector3 point, Vector3 planeNormal, Vector3 planePoint)
	{
		return point - planeNormal * PointPlaneDistance(point, planeNormal, planePoint);
	}

	/// <summary>
	/// Angle in degrees from a to b, positive when Cross(a, b) points along normal.
	/// </summary>
	public static float AngleSigned(Vector3 a, Vector3 b, Vector3 normal)
	{
		return Mathf.Atan2(Vector3.Dot(normal, Vector3.Cross(a, b)), Vector3.Dot(a, b)) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Turns from towards to by at most maxDegreesDelta degrees.
	/// </summary>
	public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
	{
		return Quaternion.RotateTowards(from, to, maxDegreesDelta);
	}

	/// <summary>
	/// -1 or 1 with even odds.
	/// </summary>
	public static float RandomSign()
	{
		return Random.value < 0.5f ? -1f : 1f;
	}

	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
	{
		return SmoothDamp(current, target, ref currentVelocity, smoothTime, float.MaxValue, Time.deltaTime);
	}

	/// <summary>
	/// Critically damped spring towards target, reaching it in about smoothTime seconds; the speed
	/// is capped at maxSpeed and the result never overshoots the target.
	/// </summary>
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
	{
		smoothTime = Mathf.Max(0.0001f, smoothTime);
		float omega = 2f / smoothTime;
		float x = omega * deltaTime;
		float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		float maxChange = maxSpeed * smoothTime;
		float change = Mathf.Clamp(current - target, -maxChange, maxChange);
		float goal = current - change;
		float temp = (currentVelocity + omega * change) * deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * exp;
		float output = goal + (change + temp) * exp;
		if (target - current > 0f == output > target)
		{
			output = target;
			currentVelocity = 0f;
		}
		return output;
	}
}
