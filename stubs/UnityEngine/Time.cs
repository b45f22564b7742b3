// Stand-in for the Unity engine's Time (plain, see README): driven by the frame loop (Host.Step),
// not by the clock, so runs and tests are repeatable.
namespace UnityEngine
{
	public sealed class Time
	{
		private static float s_DeltaTime;
		internal static bool s_InFixedUpdate;
		internal static float s_FixedTimeLeft;

		// Scaled time at the start of this frame.
		public static float time { get; internal set; }

		// Scaled; fixedDeltaTime inside FixedUpdate.
		public static float deltaTime
		{
			get { return s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime; }
			internal set { s_DeltaTime = value; }
		}

		// Unscaled time, also running while timeScale is 0.
		public static float realtimeSinceStartup { get; internal set; }

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			time = 0f;
			s_DeltaTime = 0f;
			realtimeSinceStartup = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
			s_InFixedUpdate = false;
			s_FixedTimeLeft = 0f;
		}
	}
}
