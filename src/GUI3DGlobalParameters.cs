using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The interface's skins. A skin is asked for by its GUI3DSkinType or by its group and name; a
/// group/name pair that names a GUI3DSkinType value gets that value, any other pair gets an id of
/// its own (from FirstDynamicSkinId up) the first time it is asked for. No art is shipped: every
/// skin is a blank placeholder. HD pictures are volatile skins whose textures are loaded by
/// LoadHDMaterial and unloaded when their reference count falls to zero or they are cleared.
/// </summary>
public class GUI3DGlobalParameters
{
	public const int FirstDynamicSkinId = 10000;

	private static GUI3DGlobalParameters instance;

	private readonly Dictionary<int, GUI3DSkin> skins = new Dictionary<int, GUI3DSkin>();
	private readonly Dictionary<string, GUI3DSkinType> skinTypes = new Dictionary<string, GUI3DSkinType>();
	private readonly List<GUI3DObject> tinted = new List<GUI3DObject>();
	private int nextSkinId = FirstDynamicSkinId;

	public static GUI3DGlobalParameters Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GUI3DGlobalParameters();
			}
			return instance;
		}
	}

	/// <summary>
	/// The id of the skin with that group and name; None when the name is empty.
	/// </summary>
	public GUI3DSkinType GetSkinType(string group, string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return GUI3DSkinType.None;
		}
		string key = group + "/" + name;
		GUI3DSkinType type;
		if (!skinTypes.TryGetValue(key, out type))
		{
			if (char.IsDigit(name[0]) || name[0] == '-' || !Enum.TryParse<GUI3DSkinType>(name, out type) || !Enum.IsDefined(typeof(GUI3DSkinType), type) || type == GUI3DSkinType.None)
			{
				type = (GUI3DSkinType)nextSkinId++;
			}
			skinTypes[key] = type;
			if (!skins.ContainsKey((int)type))
			{
				skins[(int)type] = new GUI3DSkin(type, group, name);
			}
		}
		return type;
	}

	/// <summary>
	/// The skin with that id; null for None.
	/// </summary>
	public GUI3DSkin GetSkin(GUI3DSkinType type)
	{
		if (type == GUI3DSkinType.None)
		{
			return null;
		}
		GUI3DSkin skin;
		if (!skins.TryGetValue((int)type, out skin))
		{
			skin = new GUI3DSkin(type, null, type.ToString());
			skins[(int)type] = skin;
		}
		return skin;
	}

	public GUI3DSkin GetSkin(string group, string name)
	{
		return GetSkin(GetSkinType(group, name));
	}

	/// <summary>
	/// The rectangle of a texture in its atlas, in pixels: [0] its corner, [1] its size; null for an
	/// unknown texture.
	/// </summary>
	public Vector2[] GetUV(string textureName)
	{
		foreach (GUI3DSkin skin in skins.Values)
		{
			if (skin.TextureName == textureName)
			{
				return new Vector2[] { Vector2.zero, skin.Size };
			}
		}
		return null;
	}

	/// <summary>
	/// Loads the HD picture of a skin: the HD skin becomes volatile and its texture is loaded; the
	/// SD skin stays as it is. With increaseReference the HD texture also gets one more reference.
	/// </summary>
	public void LoadHDMaterial(GUI3DSkinType hdSkinType, GUI3DSkinType skinType, bool increaseReference)
	{
		GUI3DSkin hd = GetSkin(hdSkinType);
		if (hd == null)
		{
			return;
		}
		hd.IsVolatile = true;
		hd.LoadTexture();
		if (increaseReference)
		{
			IncreaseVolatileTextureReferenceCount(hd);
		}
	}

	public void LoadHDMaterial(GUI3DSkinType hdSkinType, GUI3DSkinType skinType)
	{
		LoadHDMaterial(hdSkinType, skinType, false);
	}

	public void IncreaseVolatileTextureReferenceCount(GUI3DSkin skin)
	{
		if (skin != null && skin.IsVolatile)
		{
			skin.ReferenceCount++;
			skin.LoadTexture();
		}
	}

	public void DecreaseVolatileTextureReferenceCount(GUI3DSkin skin)
	{
		if (skin != null && skin.IsVolatile)
		{
			skin.ReferenceCount--;
			if (skin.ReferenceCount <= 0)
			{
				ClearVolatileTexture(skin);
			}
		}
	}

	/// <summary>
	/// Unloads a volatile texture at once, whatever its reference count.
	/// </summary>
	public void ClearVolatileTexture(GUI3DSkin skin)
	{
		if (skin != null && skin.IsVolatile)
		{
			skin.ReferenceCount = 0;
			skin.UnloadTexture();
		}
	}

	public void LogVolatileTexturesRefCount()
	{
		foreach (GUI3DSkin skin in skins.Values)
		{
			if (skin.IsVolatile)
			{
				Debug.Log("Volatile texture " + skin.TextureName + ": " + skin.ReferenceCount + (skin.IsLoaded ? " (loaded)" : " (unloaded)"));
			}
		}
	}

	/// <summary>
	/// Tints the materials of the interface objects shown that are not in a popup (behind a popup,
	/// for instance), until UntintNonPopupMaterials.
	/// </summary>
	public void TintNonPopupMaterials(Color tint)
	{
		UntintNonPopupMaterials();
		foreach (GUI3DObject obj in UnityEngine.Object.FindObjectsOfType(typeof(GUI3DObject)))
		{
			if (obj.renderer != null && !InPopup(obj.transform))
			{
				obj.renderer.material.color = obj.color * tint;
				tinted.Add(obj);
			}
		}
	}

	public void UntintNonPopupMaterials()
	{
		foreach (GUI3DObject obj in tinted)
		{
			if (obj != null && obj.renderer != null)
			{
				obj.renderer.material.color = obj.color;
			}
		}
		tinted.Clear();
	}

	private static bool InPopup(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			if (t.GetComponent<GUI3DPopup>() != null)
			{
				return true;
			}
		}
		return false;
	}
}
