// Stand-in for the Unity engine's SocialPlatforms.IAchievementDescription (Unity 4.x shape, see README).
namespace UnityEngine.SocialPlatforms
{
	public interface IAchievementDescription
	{
		string id { get; }
		string title { get; }
		Texture2D image { get; }
		string achievedDescription { get; }
	}
}
