// Stand-in for the Unity engine's SocialPlatforms.Impl.Leaderboard (plain values, see README).
namespace UnityEngine.SocialPlatforms.Impl
{
	public class Leaderboard : ILeaderboard
	{
		public string id
		{
			set { }
		}

		public Range range
		{
			set { }
		}

		public IScore localUserScore
		{
			get { return null; }
		}

		public uint maxRange
		{
			get { return 0; }
		}

		public IScore[] scores
		{
			get { return new IScore[0]; }
		}
	}
}
