// Stand-in for the Unity engine's Application (plain, see README): the machine's own desktop player
// (never the editor), no network. LoadLevel happens at the end of the frame: every root object not
// kept by DontDestroyOnLoad is destroyed, then Host.SceneBuilder builds the named scene.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		private static string s_PendingLevel;
		private static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();

		public static string loadedLevelName { get; private set; } = "";

		public static bool isEditor
		{
			get { return false; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
				{
					return RuntimePlatform.WindowsPlayer;
				}
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.NotReachable; }
		}

		// The folder of the running assembly (where Resources is).
		public static string dataPath
		{
			get { return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory); }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void LoadLevel(string name)
		{
			s_PendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation();
			operation.m_Level = levelName;
			s_Loads.Add(operation);
			return operation;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		// Sends OnApplicationQuit, destroys the scene and saves PlayerPrefs; Host.HasQuit tells the start
		// to stop.
		public static void Quit()
		{
			Host.Quit();
		}

		// Called by Host.Step at the end of each frame.
		internal static void RunLoads()
		{
			foreach (AsyncOperation operation in s_Loads.ToArray())
			{
				operation.m_Frames++;
				if (operation.m_Frames >= 2 && operation.allowSceneActivation)
				{
					s_Loads.Remove(operation);
					Load(operation.m_Level);
					operation.progress = 1f;
					operation.isDone = true;
				}
				else
				{
					operation.progress = Math.Min(0.9f, operation.m_Frames * 0.45f);
				}
			}
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				Load(level);
			}
		}

		private static void Load(string level)
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (go.transform.parent == null && !go.m_KeepOnLoad)
				{
					Object.DestroyImmediate(go);
				}
			}
			loadedLevelName = level;
			if (Host.SceneBuilder != null)
			{
				Host.SceneBuilder(level);
			}
		}

		internal static void Reset()
		{
			s_PendingLevel = null;
			s_Loads.Clear();
			loadedLevelName = "";
		}
	}
}
