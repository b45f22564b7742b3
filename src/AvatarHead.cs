/*
 * Holds head bind points and sizing values for an avatar head, draws editor gizmos for them, and
 * can destroy the bind point objects.
 */
using System;
using UnityEngine;

public class AvatarHead : MonoBehaviour
{
	/// <summary>
	/// Draws only when headBindPoint is set: a green ray 0.125 long along its forward, a green wire
	/// sphere of colliderRadius at the mesh renderer's bounds centre scaled by this transform, and
	/// a yellow 0.1 circle flattened by a zero y scale. The mesh GameObject must carry a Renderer.
	/// </summary>
	public void OnDrawGizmos()
	{
		if (this.headBindPoint)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawRay(this.headBindPoint.position, this.headBindPoint.transform.forward * 0.125f);
			if (this.mesh)
			{
				Vector3 center = this.mesh.gameObject.GetComponent<Renderer>().bounds.center;
				Gizmos.matrix = Matrix4x4.TRS(center, base.transform.rotation, base.transform.localScale);
				Gizmos.color = Color.green;
				Gizmos.DrawWireSphere(Vector3.zero, this.colliderRadius);
			}
			Gizmos.color = Color.yellow;
			Gizmos.matrix = Matrix4x4.TRS(this.headBindPoint.position, this.headBindPoint.rotation, new Vector3(1f, 0f, 1f));
			Gizmos.DrawWireSphere(Vector3.zero, 0.1f);
		}
	}

	/// <summary>
	/// Destroys each assigned bind point GameObject; Unity carries out Destroy at the end of the
	/// frame.
	/// </summary>
	public void Clean()
	{
		if (this.headBindPoint)
		{
			UnityEngine.Object.Destroy(this.headBindPoint.gameObject);
		}
		if (this.hatBindPoint)
		{
			UnityEngine.Object.Destroy(this.hatBindPoint.gameObject);
		}
		if (this.scarfBindPoint)
		{
			UnityEngine.Object.Destroy(this.scarfBindPoint.gameObject);
		}
	}

	public Transform headBindPoint;

	public Transform scarfBindPoint;

	public Transform hatBindPoint;

	public Transform mesh;

	public Transform teeth;

	public Transform neckBone;

	public GameObject neckGore;

	public float colliderRadius = 1f;

	public float guiVerticalOffset;

	public float guiScale = 1f;

	public GameObject[] hatConflictedObjects;

	[HideInInspector]
	public GameObject hatInstance;

	[HideInInspector]
	public bool canPreview = true;

	public RuntimeAnimatorController mainMenuController;

	public RuntimeAnimatorController introController;
}
