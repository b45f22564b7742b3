using UnityEngine;

/// <summary>
/// Builds the rider's parts for the menus and the GUI: the main menu rider (body, head and
/// snowboard) and the heads of the player and of ghosts. No character models are shipped, so the
/// parts are plain objects; each body and head carries an Animator for its poses.
/// </summary>
public class CharBuilder : MonoBehaviorSingleton<CharBuilder>
{
	/// <summary>
	/// True shows the default character (Fred) in the main menu whatever is equipped; the menu
	/// then skips rebuilding the rider unless its shader is reloaded.
	/// </summary>
	public static bool SHOW_ONLY_FRED = false;

	public PlayerDummy BuildMainMenuPlayer(bool updateTexture, bool reloadShader)
	{
		PlayerDummy playerDummy = new GameObject("PlayerDummy").AddComponent<PlayerDummy>();
		playerDummy.body = CreatePart("Body", playerDummy.transform);
		playerDummy.body.AddComponent<Animator>();
		playerDummy.snowboard = CreatePart("Snowboard", playerDummy.body.transform);
		playerDummy.head = BuildHead("Head", playerDummy.body.transform).gameObject;
		return playerDummy;
	}

	/// <summary>
	/// The player's head, placed in headContainer (in parent when there is none). withHat and
	/// withScarf choose the accessories; none are shipped, so the head is bare.
	/// </summary>
	public AvatarHead BuildPlayerHead(Transform parent, Transform headContainer, bool withHat, bool withScarf)
	{
		return BuildHead("PlayerHead", (headContainer != null) ? headContainer : parent);
	}

	/// <summary>
	/// A ghost's head from its description, placed as BuildPlayerHead places the player's.
	/// </summary>
	public AvatarHead BuildGhostHead(GhostAvatarDescription ghost, Transform parent, Transform headContainer, bool withHat, bool withScarf)
	{
		return BuildHead("GhostHead_" + ghost.characterId, (headContainer != null) ? headContainer : parent);
	}

	public static void RecursiveReskin(Transform transform, Texture texture)
	{
		RecursiveReskin(transform, texture, true);
	}

	/// <summary>
	/// Puts the texture on every renderer at and below transform; includeInactive also reaches the
	/// hidden ones.
	/// </summary>
	public static void RecursiveReskin(Transform transform, Texture texture, bool includeInactive)
	{
		Renderer[] renderers = transform.GetComponentsInChildren<Renderer>(includeInactive);
		for (int i = 0; i < renderers.Length; i++)
		{
			if (renderers[i].material != null)
			{
				renderers[i].material.mainTexture = texture;
			}
		}
	}

	private static AvatarHead BuildHead(string name, Transform parent)
	{
		GameObject head = CreatePart(name, parent);
		head.AddComponent<Animator>();
		return head.AddComponent<AvatarHead>();
	}

	private static GameObject CreatePart(string name, Transform parent)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent;
		part.transform.localPosition = Vector3.zero;
		part.transform.localRotation = Quaternion.identity;
		return part;
	}
}
