/// <summary>
/// The player's AvatarFlags; CharHelper.GetAvatarFlags hands it out.
/// </summary>
public class PlayerAvatarFlags : AvatarFlags
{
}
