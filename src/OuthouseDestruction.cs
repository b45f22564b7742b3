using UnityEngine;

/// <summary>
/// The outhouse that the introduction smashes: its pieces are the children of this object. Their
/// places are kept when it wakes, and Reset puts every piece back and switches it on again.
/// </summary>
public class OuthouseDestruction : MonoBehaviour
{
	private Transform[] pieces;
	private Vector3[] positions;
	private Quaternion[] rotations;

	public void Awake()
	{
		pieces = new Transform[transform.childCount];
		positions = new Vector3[pieces.Length];
		rotations = new Quaternion[pieces.Length];
		for (int i = 0; i < pieces.Length; i++)
		{
			pieces[i] = transform.GetChild(i);
			positions[i] = pieces[i].localPosition;
			rotations[i] = pieces[i].localRotation;
		}
	}

	public void Reset()
	{
		for (int i = 0; i < pieces.Length; i++)
		{
			pieces[i].localPosition = positions[i];
			pieces[i].localRotation = rotations[i];
			pieces[i].gameObject.SetActive(true);
		}
	}
}
