using UnityEngine;

/// <summary>
/// An interface image: a quad of ObjectSize showing a skin. Its place on screen is its world
/// position (interface units are screen pixels, origin at the bottom left, as Input.mousePosition);
/// RealPosition() is the centre of the quad and Size() its width and height on screen. A zero
/// ObjectSize takes the size of the skin when the material is refreshed. Meshes and UVs are plain:
/// no art is drawn, the quad's corners are kept on the MeshFilter when there is one.
/// </summary>
public class GUI3DObject : MonoBehaviour, IGUI3DObject
{
	public Color color = Color.white;
	public GUI3DSkinType skin = GUI3DSkinType.None;
	public Vector2 objectSize = Vector2.zero;
	public bool visible = true;
	public bool createOwnMesh;
	public bool duplicateMaterial;
	public bool invertHorizontalUV;

	private GUI3DPanel panel;
	private Material imageMaterial;
	private Vector2[] uvs;
	private bool meshCreated;

	public GUI3DSkinType Skin
	{
		get { return skin; }
		set { skin = value; }
	}

	public Vector2 ObjectSize
	{
		get { return objectSize; }
		set { objectSize = value; }
	}

	public bool CreateOwnMesh
	{
		get { return createOwnMesh; }
		set { createOwnMesh = value; }
	}

	/// <summary>
	/// With a duplicated material the object gets its own copy of the skin's material.
	/// </summary>
	public bool DuplicateMaterial
	{
		get { return duplicateMaterial; }
		set { duplicateMaterial = value; }
	}

	public bool NoAlphaMaterial { get; set; }

	public bool InvertHorizontalUV
	{
		get { return invertHorizontalUV; }
		set { invertHorizontalUV = value; }
	}

	public bool IsSkinned
	{
		get { return skin != GUI3DSkinType.None; }
	}

	/// <summary>
	/// The material the object shows (its skin's, or one of its own for pictures set by code).
	/// </summary>
	public Material ImageMaterial
	{
		get
		{
			if (imageMaterial == null)
			{
				imageMaterial = renderer != null && renderer.sharedMaterial != null ? renderer.sharedMaterial : new Material(Shader.Find("Unlit/Transparent"));
				if (renderer != null)
				{
					renderer.sharedMaterial = imageMaterial;
				}
			}
			return imageMaterial;
		}
	}

	public string Tag { get; set; }

	protected virtual void Awake()
	{
		if (skin != GUI3DSkinType.None)
		{
			RefreshMaterial(skin);
		}
	}

	public virtual void OnEnable()
	{
		if (!meshCreated)
		{
			CreateMesh();
		}
	}

	public void RefreshMaterial(GUI3DSkinType skinType)
	{
		RefreshMaterial(skinType, false);
	}

	/// <summary>
	/// Shows the skin; None shows nothing. With refreshMesh the quad is made again at the size of the
	/// new skin.
	/// </summary>
	public void RefreshMaterial(GUI3DSkinType skinType, bool refreshMesh)
	{
		skin = skinType;
		GUI3DSkin s = GUI3DGlobalParameters.Instance.GetSkin(skinType);
		if (s == null)
		{
			imageMaterial = null;
			if (renderer != null)
			{
				renderer.sharedMaterial = null;
			}
			return;
		}
		imageMaterial = duplicateMaterial ? new Material(s.Material) : s.Material;
		if (renderer != null)
		{
			renderer.sharedMaterial = imageMaterial;
		}
		if (objectSize == Vector2.zero)
		{
			objectSize = s.Size;
		}
		RefreshUV();
		if (refreshMesh)
		{
			CreateMesh(true);
		}
	}

	public void RefreshMaterial(string group, string name)
	{
		RefreshMaterial(GUI3DGlobalParameters.Instance.GetSkinType(group, name));
	}

	/// <summary>
	/// Takes the skin's rectangle in its texture, mirrored when InvertHorizontalUV.
	/// </summary>
	public void RefreshUV()
	{
		GUI3DSkin s = GUI3DGlobalParameters.Instance.GetSkin(skin);
		uvs = s != null ? GUI3DGlobalParameters.Instance.GetUV(s.TextureName) : null;
		if (uvs != null && invertHorizontalUV)
		{
			uvs[0].x += uvs[1].x;
			uvs[1].x = -uvs[1].x;
		}
	}

	public void CreateMesh()
	{
		CreateMesh(false);
	}

	/// <summary>
	/// Makes the quad; with resetSize (or a zero ObjectSize) at the size of the skin.
	/// </summary>
	public void CreateMesh(bool resetSize)
	{
		GUI3DSkin s = GUI3DGlobalParameters.Instance.GetSkin(skin);
		if (s != null && (resetSize || objectSize == Vector2.zero))
		{
			objectSize = s.Size;
		}
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null)
		{
			Mesh mesh = createOwnMesh || filter.sharedMesh == null ? new Mesh() : filter.sharedMesh;
			float w = objectSize.x * 0.5f;
			float h = objectSize.y * 0.5f;
			mesh.vertices = new Vector3[] { new Vector3(-w, -h, 0f), new Vector3(w, -h, 0f), new Vector3(-w, h, 0f), new Vector3(w, h, 0f) };
			filter.sharedMesh = mesh;
		}
		meshCreated = true;
	}

	public void DestroyMesh()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null)
		{
			filter.sharedMesh = null;
		}
		meshCreated = false;
	}

	public virtual void SetVisible(bool visible)
	{
		this.visible = visible;
		if (renderer != null)
		{
			renderer.enabled = visible;
		}
	}

	public bool IsVisible()
	{
		return visible;
	}

	/// <summary>
	/// The panel this object lies in: the one set, or the nearest on it or on a parent.
	/// </summary>
	public GUI3DPanel GetPanel()
	{
		if (panel == null)
		{
			for (Transform t = transform; t != null && panel == null; t = t.parent)
			{
				panel = t.GetComponent<GUI3DPanel>();
			}
		}
		return panel;
	}

	public void SetPanel(GUI3DPanel panel)
	{
		this.panel = panel;
	}

	/// <summary>
	/// The centre of the object on screen.
	/// </summary>
	public Vector3 RealPosition()
	{
		return transform.position;
	}

	/// <summary>
	/// Width and height on screen: ObjectSize scaled by the object and its parents.
	/// </summary>
	public Vector3 Size()
	{
		Vector3 scale = Vector3.one;
		for (Transform t = transform; t != null; t = t.parent)
		{
			scale = Vector3.Scale(scale, t.localScale);
		}
		return new Vector3(Mathf.Abs(objectSize.x * scale.x), Mathf.Abs(objectSize.y * scale.y), 0f);
	}

	public Vector3 GetObjectSize()
	{
		return objectSize;
	}

	/// <summary>
	/// Lets go of the skin's texture; ShowTextures takes it again.
	/// </summary>
	public void CleanTextures()
	{
		if (imageMaterial != null)
		{
			imageMaterial.mainTexture = null;
		}
	}

	public void ShowTextures()
	{
		RefreshMaterial(skin);
	}
}
