// Stand-in for iTween (plain, see README): only the path helpers the game calls; a smooth
// (Catmull-Rom) curve through the points, walked from 0 to 1 evenly by section.
using UnityEngine;

public static class iTween
{
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++)
			points[i] = path[i].position;
		return PointOnPath(points, percent);
	}

	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1)
			return path[0];
		int sections = path.Length - 1;
		percent = Mathf.Clamp01(percent);
		int i = Mathf.Min((int)(percent * sections), sections - 1);
		float u = percent * sections - i;
		Vector3 a = i > 0 ? path[i - 1] : path[0] + (path[0] - path[1]);
		Vector3 b = path[i];
		Vector3 c = path[i + 1];
		Vector3 d = i + 2 < path.Length ? path[i + 2] : path[sections] + (path[sections] - path[sections - 1]);
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}

	// Editor gizmo drawing: nothing is drawn here.
	public static void DrawPath(Transform[] path, Color color)
	{
	}
}
