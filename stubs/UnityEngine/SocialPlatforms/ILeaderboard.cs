// Stand-in for the Unity engine's SocialPlatforms.ILeaderboard (Unity 4.x shape, see README).
namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard
	{
		string id { set; }
		Range range { set; }
		IScore localUserScore { get; }
		uint maxRange { get; }
		IScore[] scores { get; }
	}
}
