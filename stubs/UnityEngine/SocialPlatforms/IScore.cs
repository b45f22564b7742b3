// Stand-in for the Unity engine's SocialPlatforms.IScore (Unity 4.x shape, see README).
namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string formattedValue { get; }
		string userID { get; }
		int rank { get; }
	}
}
