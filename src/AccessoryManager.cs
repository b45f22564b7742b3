using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps track of the player's accessories (character, hat, scarf, snowboard, vehicles): it is
/// dirty from the start and whenever the shop equips or unequips something, until Unload after the
/// rebuild. A prefab name may carry a skin after '@' ("Cap@Red"); skins are textures under
/// Character/Skins/.
/// </summary>
public class AccessoryManager : MonoBehaviorSingleton<AccessoryManager>
{
	private const char SKIN_SEPARATOR = '@';

	private const string SKIN_PATH = "Character/Skins/";

	private bool dirty = true;

	private readonly Dictionary<string, Texture> loadedSkins = new Dictionary<string, Texture>();

	protected override void Initialize()
	{
		MonoBehaviorSingletonCreate<Shop>.Instance.AddEquipEventListener(OnEquip);
		MonoBehaviorSingletonCreate<Shop>.Instance.AddUnequipEventListener(OnUnequip);
	}

	protected override void Destroy()
	{
		if (MonoBehaviorSingletonCreate<Shop>.IsAvailable())
		{
			MonoBehaviorSingletonCreate<Shop>.Instance.RemoveEquipEventListener(OnEquip);
			MonoBehaviorSingletonCreate<Shop>.Instance.RemoveUnequipEventListener(OnUnequip);
		}
	}

	private void OnEquip(ItemInfo item)
	{
		dirty = true;
	}

	private void OnUnequip(ItemInfo item, bool equipNext)
	{
		dirty = true;
	}

	public bool IsDirty()
	{
		return dirty;
	}

	/// <summary>
	/// Everything was rebuilt from the current accessories: the skins loaded for it are let go.
	/// </summary>
	public void Unload()
	{
		loadedSkins.Clear();
		dirty = false;
	}

	/// <summary>
	/// The prefab name without its skin: "Cap@Red" gives "Cap".
	/// </summary>
	public static string UnskinString(string prefab)
	{
		int separator = prefab.IndexOf(SKIN_SEPARATOR);
		if (separator < 0)
		{
			return prefab;
		}
		return prefab.Substring(0, separator);
	}

	private static string GetSkinName(string prefab)
	{
		int separator = prefab.IndexOf(SKIN_SEPARATOR);
		if (separator < 0)
		{
			return string.Empty;
		}
		return prefab.Substring(separator + 1);
	}

	/// <summary>
	/// The texture of the item: its own skin, else the skin in its prefab name, else the one named
	/// after the prefab.
	/// </summary>
	public static string GetTexturePathFromItemInfo(GearInfo gearInfo)
	{
		if (!string.IsNullOrEmpty(gearInfo.Skin))
		{
			return SKIN_PATH + gearInfo.Skin;
		}
		string skin = GetSkinName(gearInfo.Prefab);
		if (skin.Length > 0)
		{
			return SKIN_PATH + skin;
		}
		return SKIN_PATH + gearInfo.Prefab;
	}

	/// <summary>
	/// The skin texture a prefab name carries; null when it carries none.
	/// </summary>
	public Texture GetAccessoryPrefabSkinTexture(string prefab)
	{
		string skin = GetSkinName(prefab);
		if (skin.Length == 0)
		{
			return null;
		}
		Texture texture;
		if (!loadedSkins.TryGetValue(skin, out texture))
		{
			texture = Resources.Load(SKIN_PATH + skin, typeof(Texture)) as Texture;
			loadedSkins[skin] = texture;
		}
		return texture;
	}

	/// <summary>
	/// The name of the character the player has equipped.
	/// </summary>
	public string GetPlayerName()
	{
		AvatarInfo character = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentCharacter();
		if (character == null)
		{
			return string.Empty;
		}
		return character.Name;
	}
}
