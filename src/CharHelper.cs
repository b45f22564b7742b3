using UnityEngine;

/// <summary>
/// The way in to the player's avatar: the PlayerAvatar in the scene (found the first time it is
/// asked for, and initialized then if it was not yet), its flags, state and position.
/// </summary>
public class CharHelper : MonoBehaviorSingleton<CharHelper>
{
	public PlayerAvatar player;

	/// <summary>
	/// True when there is a player avatar to ask.
	/// </summary>
	public static bool Available
	{
		get
		{
			return GetAvatar() != null;
		}
	}

	public static PlayerAvatar GetAvatar()
	{
		CharHelper helper = Instance;
		if (helper == null)
		{
			return null;
		}
		if (helper.player == null)
		{
			helper.player = (PlayerAvatar)Object.FindObjectOfType(typeof(PlayerAvatar));
		}
		if (helper.player != null && !helper.player.IsInitialized)
		{
			helper.player.Initialize();
		}
		return helper.player;
	}

	public static bool GetAvatarAlive()
	{
		PlayerAvatar avatar = GetAvatar();
		return avatar != null && avatar.Alive;
	}

	/// <summary>
	/// The player carries PlayerAvatarFlags.
	/// </summary>
	public static PlayerAvatarFlags GetAvatarFlags()
	{
		return (PlayerAvatarFlags)GetAvatar().flags;
	}

	public static ActionCode GetAvatarState()
	{
		PlayerAvatar avatar = GetAvatar();
		if (avatar == null)
		{
			return ActionCode.NONE;
		}
		return avatar.avatarStateMachine.GetCurrentState();
	}

	public static Vector3 GetAvatarPosition()
	{
		return GetAvatar().trans.position;
	}

	public static Transform GetPlayerTransform()
	{
		return GetAvatar().transform;
	}

	/// <summary>
	/// The equipped accessories changed: the player takes on its new look.
	/// </summary>
	public void Rebuild()
	{
		PlayerAvatar avatar = GetAvatar();
		if (avatar != null)
		{
			avatar.AvatarAccessoryChanged();
		}
	}
}
