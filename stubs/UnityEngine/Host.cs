// Not a Unity type: the one class that drives the engine stand-in (see README). It runs the frame
// loop, feeds input, holds the scene builder hook, the prefabs found by path and the PlayerPrefs
// file's place.
using System;

namespace UnityEngine
{
	public static class Host
	{
		// Builds the named scene's objects; called by Application.LoadLevel.
		public static Action<string> SceneBuilder;

		// The originals that Resources.Load finds by path (a prefab "Reward/RewardWarn"), as the
		// scene builder provides them.
		public static readonly System.Collections.Generic.Dictionary<string, Object> Prefabs = new System.Collections.Generic.Dictionary<string, Object>();

		// Set by Application.Quit / Host.Quit: the start's loop stops.
		public static bool HasQuit { get; private set; }

		// The PlayerPrefs file (default PlayerPrefs.txt in the current directory); a new path is
		// read at the next use of PlayerPrefs.
		public static string PrefsPath
		{
			get { return PlayerPrefs.s_Path; }
			set { PlayerPrefs.SetPath(value); }
		}

		// One frame: pending Starts, FixedUpdate (by fixedDeltaTime), Update, Invokes and coroutines,
		// LateUpdate, end-of-frame coroutines, Destroy, level loads; then time moves on and the
		// input's pressed/released edges are over.
		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			MonoBehaviour.RunStarts();
			Time.s_FixedTimeLeft += Time.deltaTime;
			Time.s_InFixedUpdate = true;
			while (Time.fixedDeltaTime > 0f && Time.s_FixedTimeLeft >= Time.fixedDeltaTime)
			{
				Time.s_FixedTimeLeft -= Time.fixedDeltaTime;
				MonoBehaviour.RunMessage("FixedUpdate");
			}
			Time.s_InFixedUpdate = false;
			MonoBehaviour.RunMessage("Update");
			MonoBehaviour.RunInvokes();
			Coroutine.Run(false);
			MonoBehaviour.RunMessage("LateUpdate");
			Coroutine.Run(true);
			Object.RunDestroyQueue();
			Application.RunLoads();
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			Time.frameCount++;
			Input.EndFrame();
		}

		public static void Run(int frames, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < frames && !HasQuit; i++)
			{
				Step(deltaTime);
			}
		}

		// A clean start for tests: every object destroyed at once (OnDisable, OnDestroy), no
		// coroutines, invokes or pending loads; Time, Input, the loaded level name and the screen
		// size back to their first values; Random seeded alike each time; PlayerPrefs empty in memory
		// (the file is deleted only when asked). What an OnDisable or OnDestroy makes meanwhile (a
		// singleton asked for again, with the old PlayerPrefs) goes too, or it stays the singleton.
		public static void Reset(bool deletePrefsFile = false)
		{
			while (GameObject.s_All.Count > 0)
			{
				foreach (GameObject go in GameObject.s_All.ToArray())
				{
					if (go.transform.parent == null)
					{
						Object.DestroyImmediate(go);
					}
				}
			}
			MonoBehaviour.ClearAll();
			Coroutine.ClearAll();
			Object.ClearDestroyQueue();
			Application.Reset();
			Time.Reset();
			Input.Reset();
			Screen.SetResolution(1280, 720, true);
			Random.s_Generator = new System.Random(1);
			PlayerPrefs.Clear(deletePrefsFile);
			Prefabs.Clear();
			HasQuit = false;
		}

		// Wakes a loaded scene's root objects as Unity does: all of them are active before the first
		// Awake, which then run object by object in the given order.
		public static void Wake(System.Collections.Generic.List<GameObject> roots)
		{
			foreach (GameObject root in roots)
			{
				root.m_Active = true;
			}
			foreach (GameObject root in roots)
			{
				root.Refresh();
			}
		}

		public static void SetKey(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		// Mouse button 0.
		public static void SetMouse(Vector3 position, bool buttonDown)
		{
			Input.SetMouse(position, buttonDown);
		}

		// OnApplicationQuit to every script; then, as the engine unloads the scene, OnDisable to
		// every object and OnDestroy to every object; then PlayerPrefs saved.
		public static void Quit()
		{
			if (HasQuit)
			{
				return;
			}
			HasQuit = true;
			MonoBehaviour.SendToAll("OnApplicationQuit");
			GameObject[] roots = GameObject.s_All.FindAll(go => go.transform.parent == null).ToArray();
			foreach (GameObject root in roots)
			{
				root.SetActive(false);
			}
			foreach (GameObject root in roots)
			{
				Object.DestroyImmediate(root);
			}
			PlayerPrefs.Save();
		}
	}
}
