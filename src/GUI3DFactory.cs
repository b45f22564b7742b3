using UnityEngine;

/// <summary>
/// Makes interface objects from code.
/// </summary>
public class GUI3DFactory
{
	/// <summary>
	/// A new image under parent (at its origin, on its layer) showing the skin of that group and name.
	/// </summary>
	public static GUI3DObject CreateGUI3DObject(GameObject parent, string group, string name)
	{
		GameObject go = new GameObject(name);
		go.layer = parent.layer;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		GUI3DObject obj = go.AddComponent<GUI3DObject>();
		obj.RefreshMaterial(GUI3DGlobalParameters.Instance.GetSkinType(group, name), true);
		return obj;
	}
}
