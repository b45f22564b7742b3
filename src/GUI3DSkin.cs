using System;
using UnityEngine;

/// <summary>
/// One interface graphic: its id (a GUI3DSkinType value), the group and name it is known by, its
/// texture and size. No art is shipped, so the texture is a blank placeholder of PlaceholderSize.
/// A volatile skin (an HD picture) has its texture loaded only while it is in use.
/// </summary>
public class GUI3DSkin
{
	public static readonly Vector2 PlaceholderSize = new Vector2(64f, 64f);

	private readonly GUI3DSkinType skinId;
	private readonly string group;
	private readonly string skinName;
	private bool isVolatile;
	private Texture2D texture;
	private Material material;

	/// <summary>
	/// Reference count of a volatile texture: it is unloaded when this falls to zero.
	/// </summary>
	public int ReferenceCount;

	public GUI3DSkin(GUI3DSkinType id, string group, string name)
	{
		skinId = id;
		this.group = group;
		skinName = name;
		texture = NewTexture();
	}

	public Enum id
	{
		get { return skinId; }
	}

	public string TextureName
	{
		get { return string.IsNullOrEmpty(group) ? skinName : group + "/" + skinName; }
	}

	public bool IsVolatile
	{
		get { return isVolatile; }
		set { isVolatile = value; }
	}

	public Vector2 Size
	{
		get { return PlaceholderSize; }
	}

	public bool IsLoaded
	{
		get { return texture != null; }
	}

	/// <summary>
	/// The material showing this skin, shared by the objects that use it.
	/// </summary>
	public Material Material
	{
		get
		{
			if (material == null)
			{
				material = new Material(Shader.Find("Unlit/Transparent"));
				material.name = TextureName;
				material.color = Color.white;
			}
			material.mainTexture = texture;
			return material;
		}
	}

	public void LoadTexture()
	{
		if (texture == null)
		{
			texture = NewTexture();
		}
	}

	public void UnloadTexture()
	{
		texture = null;
		if (material != null)
		{
			material.mainTexture = null;
		}
	}

	private Texture2D NewTexture()
	{
		Texture2D tex = new Texture2D((int)PlaceholderSize.x, (int)PlaceholderSize.y);
		tex.name = TextureName;
		return tex;
	}
}
