using UnityEngine;

/// <summary>
/// Layer helpers.
/// </summary>
public class LayerUtils
{
	/// <summary>
	/// Puts the object and all its children, at every depth, on the layer.
	/// </summary>
	public static void SetLayerRecursively(Transform transform, int layer)
	{
		transform.gameObject.layer = layer;
		for (int i = 0; i < transform.childCount; i++)
		{
			SetLayerRecursively(transform.GetChild(i), layer);
		}
	}
}
