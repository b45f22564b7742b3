// Stand-in for the Unity engine's SocialPlatforms.Impl.Leaderboard (plain values, see README).
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
	public class Leaderboard : ILeaderboard
	{
		public Leaderboard()
		{
			id = "Invalid";
			range = new Range(1, 10);
			userScope = UserScope.Global;
			timeScope = TimeScope.AllTime;
		}

		public void SetUserFilter(string[] userIDs)
		{
		}

		public void LoadScores(Action<bool> callback)
		{
			Social.Active.LoadScores(this, callback);
		}

		public bool loading
		{
			get { return Social.Active.GetLoading(this); }
		}

		public string id { get; set; }
		public UserScope userScope { get; set; }
		public Range range { get; set; }
		public TimeScope timeScope { get; set; }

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

		public string title
		{
			get { return string.Empty; }
		}
	}
}
