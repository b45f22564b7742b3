// The start: does the engine's part and no more. It builds the first scene (Startup) with the
// game's own components, builds each scene the game then loads by name through the stand-in's
// Host.SceneBuilder, runs the frame loop, and feeds typed input lines to the stand-in's Input.
//
// Input lines (one a line, from the console or a piped file):
//   wait S        run the frame loop for S seconds (60 frames a second)
//   key NAME [S]  press a key (a UnityEngine.KeyCode name, e.g. Escape) and release it at once or
//                 after S seconds; in a run: arrows steer, X jumps, Z brakes, Space swipes
//   tap NAME [N]  press and release the mouse at the named interface object's position (N: the
//                 N-th shown object of that name or path, counted from 1 in the scene's order)
//   text NAME [N] print the texts shown in the named interface object and under it
//   state         print the loaded scene, the interface's current state and popup, the saved
//                 game's cash, stamina, high score and gear, where the player is and the sounds
//                 playing
//   quit          leave the game
// At the end of the input the game quits.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	// Each scene is the folder of its name under Scenes/, its files read in name order: objects as
	// "Name: Component, Component" lines; "Parent/Name" puts an object under another, "Name*N"
	// makes N alike (Name1 to NameN; in a line holding '#', the copy's number goes there and its
	// number less one where '%' stands), and "; field=Value, ..." sets the fields that the editor
	// would set (see Wire). A line that names an object already made adds to it; "use Folder"
	// reads another folder's files there (Run: what every run has; Shop and MissionMonthDay: what
	// two scenes share); a line starting with '#' is a comment. Only the
	// objects that hold the scene's logic: no art, no layout. As in a loaded scene, the root objects
	// wake once all objects are made, all of them active before the first Awake, in the order of
	// the lines; then the interface's screens other than its first one are hidden. An object whose
	// line starts with '-' is saved hidden: it wakes only when shown. The objects under a root
	// named Prefabs stay asleep: they are the originals the scene copies (those under
	// Prefabs/Resources/ are the ones Resources.Load finds by the rest of their path). A component
	// whose class is not in the build yet is skipped with a note.
	private static readonly string ScenesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes");

	private static List<string> SceneLines(string folder)
	{
		List<string> lines = new List<string>();
		string[] files = System.IO.Directory.GetFiles(System.IO.Path.Combine(ScenesPath, folder), "*.txt");
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			foreach (string raw in System.IO.File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.StartsWith("use "))
				{
					lines.AddRange(SceneLines(line.Substring(4).Trim()));
				}
				else if (line.Length > 0 && !line.StartsWith("#"))
				{
					lines.Add(line);
				}
			}
		}
		return lines;
	}

	public static void Main(string[] args)
	{
		Host.SceneBuilder = BuildScene;
		BuildScene("Startup");
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
			case "wait":
				Host.Run((int)(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 60f));
				break;
			case "key":
				string[] keyWords = arg.Split(' ');
				KeyCode key;
				if (!Enum.TryParse(keyWords[0], true, out key))
				{
					goto default;
				}
				Host.SetKey(key, true);
				Host.Run(keyWords.Length > 1 ? (int)(float.Parse(keyWords[1], System.Globalization.CultureInfo.InvariantCulture) * 60f) : 1);
				Host.SetKey(key, false);
				Host.Step();
				break;
			case "tap":
				Tap(arg);
				break;
			case "state":
				PrintState();
				break;
			case "text":
				// One line for the texts under each object (a list's row, a popup).
				GameObject shown = Find(arg);
				string row = null;
				Transform rowParent = null;
				foreach (GUI3DText text in shown != null ? shown.GetComponentsInChildren<GUI3DText>() : new GUI3DText[0])
				{
					if (!text.IsVisible())
					{
						continue;
					}
					if (row != null && text.transform.parent != rowParent)
					{
						Console.WriteLine(row);
						row = null;
					}
					rowParent = text.transform.parent;
					row = (row ?? "[start] " + (text.gameObject == shown ? arg : rowParent.name) + ":") + " " + text.name + "=" + text.Text;
				}
				Console.WriteLine(row ?? "[start] no texts in " + arg);
				break;
			case "quit":
				Host.Quit();
				break;
			default:
				Console.WriteLine("? wait S | key NAME [S] | tap NAME | text NAME | state | quit");
				break;
			}
		}
		if (!Host.HasQuit)
		{
			Host.Quit();
		}
	}

	public static void BuildScene(string name)
	{
		if (!System.IO.Directory.Exists(System.IO.Path.Combine(ScenesPath, name)))
		{
			Console.WriteLine("[start] no objects for scene " + name);
			return;
		}
		Console.WriteLine("[start] scene " + name);
		List<string> entries = new List<string>();
		foreach (string entry in SceneLines(name))
		{
			int colon = entry.IndexOf(':');
			int star = entry.IndexOf('*', 0, colon);
			int copies = star < 0 ? 1 : int.Parse(entry.Substring(star + 1, colon - star - 1));
			for (int i = 1; i <= copies; i++)
			{
				entries.Add(star < 0 ? entry : entry.Contains("#") ? (entry.Substring(0, star) + entry.Substring(colon)).Replace("#", i.ToString()).Replace("%", (i - 1).ToString()) : entry.Substring(0, star) + i + entry.Substring(colon));
			}
		}
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		List<GameObject> roots = new List<GameObject>();
		List<GameObject> screens = new List<GameObject>();
		List<GameObject> hidden = new List<GameObject>();
		List<KeyValuePair<GameObject, string>> fields = new List<KeyValuePair<GameObject, string>>();
		string startState = null;
		float x = 100f;
		foreach (string entry in entries)
		{
			int colon = entry.IndexOf(':');
			string path = entry.Substring(0, colon).Trim().TrimStart('-');
			string rest = entry.Substring(colon + 1);
			int semicolon = rest.IndexOf(';');
			GameObject go;
			if (!made.TryGetValue(path, out go))
			{
				go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				if (path.Contains("/"))
				{
					go.transform.parent = made[path.Substring(0, path.LastIndexOf('/'))].transform;
				}
				else
				{
					go.SetActive(false);
					roots.Add(go);
				}
				made[path] = go;
			}
			if (entry.StartsWith("-"))
			{
				hidden.Add(go);
			}
			if (semicolon >= 0)
			{
				fields.Add(new KeyValuePair<GameObject, string>(go, rest.Substring(semicolon + 1)));
			}
			foreach (string component in (semicolon < 0 ? rest : rest.Substring(0, semicolon)).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				Type type = Type.GetType(component + ", Game") ?? typeof(GameObject).Assembly.GetType("UnityEngine." + component);
				if (type == null)
				{
					Console.WriteLine("[start] " + component + " is not in the build yet");
					continue;
				}
				Component c = go.AddComponent(type);
				if (c is Renderer)
				{
					// A renderer of a scene has a material, if only a plain one.
					((Renderer)c).sharedMaterial = new Material(Shader.Find("Diffuse"));
				}
				if (c is GUI3D)
				{
					screens.Add(go);
				}
				GUI3DInteractiveObject button = c as GUI3DInteractiveObject;
				if (button != null)
				{
					// A place and a size to tap at: the only layout the start gives.
					go.transform.position = new Vector3(x, 100f, 0f);
					button.ObjectSize = new Vector2(64f, 64f);
					x += 80f;
				}
			}
		}
		foreach (KeyValuePair<GameObject, string> pair in fields)
		{
			Wire(pair.Key, pair.Value, made);
			GUI3DTransitionManager manager = pair.Key.GetComponent<GUI3DTransitionManager>();
			if (manager != null)
			{
				startState = manager.StartState;
			}
		}
		foreach (GameObject asleep in hidden)
		{
			asleep.SetActive(false);
		}
		foreach (KeyValuePair<string, GameObject> original in made)
		{
			if (original.Key.StartsWith("Prefabs/Resources/"))
			{
				Host.Prefabs[original.Key.Substring(18)] = original.Value;
			}
		}
		roots.RemoveAll(root => root.name == "Prefabs");
		Host.Wake(roots);
		foreach (GameObject screen in screens)
		{
			if (screen.name != (startState ?? "Start"))
			{
				screen.SetActive(false);
			}
		}
	}

	// "field=Value, field=Value": a field (or property) of the object's components that the editor
	// would set. A string takes the value as it is, a number, bool or enum its parsed value, and an
	// object the object at the path Value (as a GameObject, its renderer's material or its
	// component of the field's type, Transform included) or a new one of the class named Value.
	// An array gets that of each child of the path; "field=N" gives an array N elements with their
	// default values, and "field=a|b|c" an array of strings, numbers or enums the listed values.
	// "field.sub=Value" sets a field of the plain object that a field holds ("ghosts.0.characterId":
	// of an array's element), and "field.N=Value" an array's element (an object's array of
	// "field=N" starts with none).
	private static void Wire(GameObject go, string fields, Dictionary<string, GameObject> made)
	{
		foreach (string pair in fields.Split(','))
		{
			int equals = pair.IndexOf('=');
			string[] names = pair.Substring(0, equals).Trim().Split('.');
			string name = names[names.Length - 1];
			string value = pair.Substring(equals + 1).Trim();
			// The game's components first: a field of theirs may share a name with one of the Transform's.
			foreach (Component component in System.Linq.Enumerable.OrderBy(go.GetComponents<Component>(), c => c is Transform))
			{
				if (component.GetType().GetField(names[0]) == null && component.GetType().GetProperty(names[0]) == null)
				{
					continue;
				}
				// The plain objects on the way are made if missing, as the editor's serialized ones are.
				object c = component;
				for (int i = 0; i < names.Length - 1; i++)
				{
					object owner = c;
					System.Reflection.FieldInfo holder = owner.GetType().GetField(names[i]);
					c = holder == null ? ((Array)owner).GetValue(int.Parse(names[i])) : holder.GetValue(owner) ?? Activator.CreateInstance(holder.FieldType);
					if (holder != null)
					{
						holder.SetValue(owner, c);
					}
				}
				if (c is Array)
				{
					// "field.N=Value": the array's element N, as the editor sets it.
					((Array)c).SetValue(Parse(c.GetType().GetElementType(), value, made), int.Parse(name));
					break;
				}
				System.Reflection.FieldInfo field = c.GetType().GetField(name);
				System.Reflection.PropertyInfo property = field == null ? c.GetType().GetProperty(name) : null;
				if (field == null && (property == null || !property.CanWrite))
				{
					continue;
				}
				Type type = field != null ? field.FieldType : property.PropertyType;
				object result;
				if (type.IsArray)
				{
					Type element = type.GetElementType();
					List<object> items = new List<object>();
					int count;
					if (int.TryParse(value, out count))
					{
						for (int i = 0; i < count; i++)
						{
							items.Add(typeof(UnityEngine.Object).IsAssignableFrom(element) ? null : Activator.CreateInstance(element));
						}
					}
					else if (!made.ContainsKey(value))
					{
						foreach (string item in value.Split('|'))
						{
							items.Add(Parse(element, item.Trim(), made));
						}
					}
					else
					{
						foreach (Transform child in made[value].transform)
						{
							items.Add(element == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(element));
						}
					}
					Array array = Array.CreateInstance(element, items.Count);
					Array.Copy(items.ToArray(), array, items.Count);
					result = array;
				}
				else
				{
					result = Parse(type, value, made);
				}
				if (field != null)
				{
					field.SetValue(c, result);
				}
				else
				{
					property.SetValue(c, result);
				}
				break;
			}
		}
	}

	private static object Parse(Type type, string value, Dictionary<string, GameObject> made)
	{
		if (type == typeof(string))
		{
			return value;
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, value);
		}
		if (type.IsPrimitive)
		{
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
		Type named = made.ContainsKey(value) ? null : Type.GetType(value + ", Game");
		if (named != null)
		{
			// A class's name: a new plain object of that class (one that the field's type is a base of).
			return Activator.CreateInstance(named);
		}
		GameObject target = made[value];
		return type == typeof(GameObject) ? target : type == typeof(Material) ? target.renderer.material : (object)target.GetComponent(type);
	}

	// "NAME N": the N-th shown object whose name, or path from its root, is NAME.
	private static GameObject Find(string name)
	{
		int space = name.LastIndexOf(' ');
		int n;
		if (space < 0 || !int.TryParse(name.Substring(space + 1), out n))
		{
			return GameObject.Find(name);
		}
		string[] parts = name.Substring(0, space).Trim().Split('/');
		foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
		{
			Transform t = go.transform;
			int i = parts.Length - 1;
			while (i >= 0 && t != null && t.name == parts[i])
			{
				t = t.parent;
				i--;
			}
			if (i < 0 && (parts.Length == 1 || t == null) && --n == 0)
			{
				return go;
			}
		}
		return null;
	}

	public static void Tap(string name)
	{
		GameObject go = Find(name);
		GUI3DObject target = go != null ? go.GetComponent<GUI3DObject>() : null;
		if (target == null)
		{
			Console.WriteLine("[start] no interface object " + name);
			return;
		}
		// Nothing is drawn: an object under a transition that is switched off and hidden (the daily
		// offer's panel while there is no offer) is not there to tap.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			GUI3DTransition transition = t.GetComponent<GUI3DTransition>();
			if (transition != null && !transition.Enabled && transition.CurrentState == GUI3DTransition.States.Hide)
			{
				Console.WriteLine("[start] " + name + " is hidden");
				return;
			}
		}
		if (!target.enabled)
		{
			Console.WriteLine("[start] " + name + " is disabled");
		}
		if (go.renderer != null && !go.renderer.enabled)
		{
			Console.WriteLine("[start] " + name + " is hidden");
		}
		Vector3 position = target.RealPosition();
		Host.SetMouse(position, true);
		Host.Step();
		Host.SetMouse(position, false);
		Host.Step();
	}

	private static void PrintState()
	{
		string state = GUI3DManager.IsAvailable() ? GUI3DManager.Instance.TransitionManager.CurrentState : "-";
		GUI3DPopup popup = GUI3DPopupManager.Instance != null ? GUI3DPopupManager.Instance.CurrentPopup : null;
		Console.WriteLine("[start] scene " + Application.loadedLevelName + ", state " + state + (popup != null ? ", popup " + popup.name + (popup.TextField != null ? ": " + popup.TextField.Text : string.Empty) : string.Empty));
		GameData data = GameDataBase<GameData>.Instance;
		if (data != null)
		{
			string gear = MonoBehaviorSingletonCreate<Shop>.IsAvailable() ? ", character " + Shop.Instance.GetCurrentCharacter().Id + ", board " + Shop.Instance.GetCurrentSnowboard().Id : string.Empty;
			Console.WriteLine("[start] saved game: skullies " + data.PlayerSoftCash + ", bucks " + data.PlayerHardCash + ", stamina " + data.PlayerStrength + ", high score " + data.GetHighscore() + gear);
		}
		if (MonoBehaviorSingleton<CharHelper>.IsAvailable() && CharHelper.GetAvatar() != null)
		{
			PlayerAvatar avatar = CharHelper.GetAvatar();
			Console.WriteLine("[start] player " + avatar.avatarStateMachine.GetCurrentState() + " at " + avatar.trans.position + ", " + avatar.physics.lastChunkBelowHitInfo.pathTangetDistance.ToString("0.0") + " m off centre, speed " + avatar.physics.GetSpeedForward().ToString("0.0") + ", " + (int)avatar.flags.travelledDistance + " m, score " + avatar.flags.score + ", skullies " + avatar.flags.collectedCoins + ", lives " + avatar.inventory.GetLives() + ", magnet " + avatar.magnet.MagentRadius.ToString("0.0") + " m");
			List<string> sounds = new List<string>();
			foreach (SndIdInGame sound in Enum.GetValues(typeof(SndIdInGame)))
			{
				if (MonoBehaviorSingleton<SoundManager>.Instance.IsPlaying(sound))
				{
					sounds.Add(sound.ToString());
				}
			}
			Console.WriteLine("[start] sounds playing: " + string.Join(", ", sounds));
			Console.WriteLine("[start] adrenaline " + avatar.flags.adrenaline.ToString("0.0") + " (level " + avatar.adrenaline.GetLevel() + "), near misses " + avatar.flags.NearMissSlalom + ", sprinted " + avatar.flags.collectedSprintingTime.ToString("0.0") + " s");
			Console.WriteLine("[start] level " + LevelUpManager.Instance.CurrentLevel + ", mission stars " + LevelUpManager.Instance.CurrentXP);
			if (GameModeManager.GetMode() == GameMode.Normal)
			{
				Console.WriteLine("[start] run " + LevelStartPreferences.Location + ", " + MonoBehaviorSingleton<DifficultyParameters>.Instance.CurrentDifficulty);
			}
			else if (MonoBehaviorSingleton<VersusManager>.IsAvailable() && VersusManager.Instance.IsVersusActive)
			{
				// A race: its clock, and where the player and the ghosts are on the track.
				string race = "[start] race " + GameLogic.RaceTime.ToString("0.00") + " s, end line at " + (int)VersusTrackGenerator.Instance.EndFlagPosition + " m, player at " + (int)avatar.physics.lastChunkBelowHitInfo.pathDistanceAbsolute + " m";
				foreach (GhostAvatar ghost in GhostManager.Instance.GetGhosts())
				{
					race += ", ghost " + ghost.ghostDescription.characterId + " " + ghost.avatarStateMachine.GetCurrentState() + " at " + (int)ghost.ghostRecordingPlayer.travelledDistanceAbsolute + " m";
				}
				Console.WriteLine(race);
			}
		}
		// The texts that the current screen and popup show.
		GameObject screen = GameObject.Find("GUI/" + state);
		List<GUI3DText> texts = new List<GUI3DText>(screen != null ? screen.GetComponentsInChildren<GUI3DText>() : new GUI3DText[0]);
		if (popup != null)
		{
			texts.AddRange(popup.GetComponentsInChildren<GUI3DText>());
		}
		foreach (GUI3DText text in texts)
		{
			if (!string.IsNullOrEmpty(text.Text))
			{
				string label = text.name;
				for (Transform parent = text.transform.parent; parent.parent != null && parent.parent.parent != null; parent = parent.parent)
				{
					label = parent.name + "/" + label;
				}
				Console.WriteLine("[start] " + label + ": " + text.Text);
			}
		}
	}
}
