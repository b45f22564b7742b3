// Stand-in for the Unity engine's AsyncOperation (plain, see README): a level load started by
// Application.LoadLevelAsync. It takes two frames; with allowSceneActivation false it holds at
// progress 0.9, as in Unity, until that is set true.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string m_Level;
		internal int m_Frames;

		public bool isDone { get; internal set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
