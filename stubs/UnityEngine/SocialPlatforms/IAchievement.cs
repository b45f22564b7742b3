// Stand-in for the Unity engine's SocialPlatforms.IAchievement (Unity 4.x shape, see README).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		void ReportProgress(Action<bool> callback);
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}
}
