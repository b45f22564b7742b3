// Stand-in for the Unity engine's Physics (plain: rays hit nothing; the sphere checks test the
// colliders of the scene, each at its object's position, see README).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask)
		{
			return OverlapSphere(position, radius, layerMask).Length > 0;
		}

		// The enabled colliders of active objects on the mask's layers whose position lies in the sphere.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			for (int i = 0; i < GameObject.s_All.Count; i++)
			{
				GameObject go = GameObject.s_All[i];
				if ((layerMask & (1 << go.layer)) != 0 && go.activeInHierarchy && (go.transform.position - position).sqrMagnitude <= radius * radius)
				{
					foreach (Collider collider in go.GetComponents<Collider>())
					{
						if (collider.enabled)
						{
							found.Add(collider);
						}
					}
				}
			}
			return found.ToArray();
		}
	}
}
