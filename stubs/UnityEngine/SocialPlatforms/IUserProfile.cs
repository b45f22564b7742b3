// Stand-in for the Unity engine's SocialPlatforms.IUserProfile (Unity 4.x shape, see README).
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		UserState state { get; }
		Texture2D image { get; }
	}
}
