// The start: does the engine's part and no more. It builds the first scene (Startup) with the
// game's own components, builds each scene the game then loads by name through the stand-in's
// Host.SceneBuilder, runs the frame loop, and feeds typed input lines to the stand-in's Input.
//
// Input lines (one a line, from the console or a piped file):
//   wait S        run the frame loop for S seconds (60 frames a second)
//   key NAME      press and release a key (a UnityEngine.KeyCode name, e.g. Escape)
//   tap NAME      press and release the mouse at the named interface object's position
//   state         print the loaded scene and the interface's current state
//   quit          leave the game
// At the end of the input the game quits.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	// Each scene: objects as "Name: Component, Component" lines; "Parent/Name" puts an object under
	// another. Only the objects that hold the scene's logic: no art, no layout. A component whose
	// class is not in the build yet is skipped with a note.
	private static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
	{
		{ "Startup", new[] {
			"Startup: Startup",
			"iCloudManager: iCloudManager",
			"PlaynomicsManager: PlaynomicsManager",
			"SolnoLioDataStore: SolnoLioDataStore",
		} },
		{ "MainMenu", new[] {
			"GUI: GUI3DManager, GUI3DTransitionManager, MainMenuTransitions, GUI3DPopupManager, SocialChecker, ExitGame",
			"GUI/LoginSocial: GUI3D",
			"GUI/Incentives: GUI3D, MainMenuIncentives",
			"GUI/MainMenu: GUI3D",
			"GUI/MainMenu/PlayButton: GUI3DButton, PlayButton",
			"GUI/MainMenu/SettingsButton: GUI3DButton",
			"GUI/MainMenu/ShopButton: GUI3DButton",
			"GUI/Settings: GUI3D",
			"GUI/Settings/GoreCheckbox: GUI3DCheckbox, GoreCheckbox",
			"GUI/Settings/QualityCheckbox: GUI3DCheckbox, QualitySettingCheckbox",
			"GUI/Settings/CreditsButton: GUI3DButton",
			"GUI/Settings/BackButton: GUI3DButton",
			"GUI/Settings/QuitButton: GUI3DButton, QuitGameButton",
			"GUI/Credits: GUI3D",
			"GUI/Shop: GUI3D",
			"GUI/Shop/BackButton: GUI3DButton",
			"GUI/ExitGame: GUI3DPopup",
			"GUI/ExitGame/Yes: GUI3DButton",
			"GUI/ExitGame/No: GUI3DButton",
			"GUI/Confirm: GUI3DPopup",
			"GUI/Confirm/Yes: GUI3DButton",
			"GUI/Confirm/No: GUI3DButton",
			"Sound: SoundManager, SoundListMenu, MainMenuMusicMgr",
		} },
		{ "InGame", new[] {
			"GUI: GUI3DManager, GUI3DTransitionManager, InGameTransitions, GUI3DPopupManager",
			"GUI/Hud: GUI3D",
			"Game: GameModeManager, GameLogic, TrackManager, DefaultTrackGenerator, TutorialTrackGenerator, IntroductionTrackGenerator",
			"Sound: SoundManager, SoundListInGame, InGameMusicMgr",
		} },
		{ "Versus", new[] {
			"GUI: GUI3DManager, GUI3DTransitionManager, InGameTransitions, GUI3DPopupManager",
			"GUI/Hud: GUI3D",
			"Game: GameModeManager, VersusManager, GameLogic, TrackManager, VersusTrackGenerator, TutorialTrackGenerator",
			"Sound: SoundManager, SoundListInGame, InGameMusicMgr",
		} },
		{ "Credits", new[] {
			"Credits: Credits",
			"Sound: SoundManager, SoundListCredits",
		} },
	};

	// The transition that each button runs, and the state an InGame scene starts from.
	private static readonly Dictionary<string, string> Transitions = new Dictionary<string, string>
	{
		{ "PlayButton", "LoadInGame" }, { "SettingsButton", "GoSettings" }, { "ShopButton", "GoShop" },
		{ "CreditsButton", "GoCredits" }, { "BackButton", "Back" },
	};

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
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
				Host.SetKey(key, true);
				Host.Step();
				Host.SetKey(key, false);
				Host.Step();
				break;
			case "tap":
				Tap(arg);
				break;
			case "state":
				PrintState();
				break;
			case "quit":
				Host.Quit();
				break;
			default:
				Console.WriteLine("? wait S | key NAME | tap NAME | state | quit");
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
		string[] objects;
		if (!Scenes.TryGetValue(name, out objects))
		{
			Console.WriteLine("[start] no objects for scene " + name);
			return;
		}
		Console.WriteLine("[start] scene " + name);
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		float x = 100f;
		foreach (string entry in objects)
		{
			string[] parts = entry.Split(':');
			string path = parts[0].Trim();
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			if (path.Contains("/"))
			{
				go.transform.parent = made[path.Substring(0, path.LastIndexOf('/'))].transform;
			}
			made[path] = go;
			foreach (string component in parts[1].Split(','))
			{
				Type type = Type.GetType(component.Trim() + ", Game");
				if (type == null)
				{
					Console.WriteLine("[start] " + component.Trim() + " is not in the build yet");
					continue;
				}
				Component c = go.AddComponent(type);
				if (c is GUI3DTransitionManager && name != "MainMenu")
				{
					((GUI3DTransitionManager)c).StartState = "Hud";
				}
				GUI3DInteractiveObject button = c as GUI3DInteractiveObject;
				if (button != null)
				{
					// A place and a size to tap at: the only layout the start gives.
					go.transform.position = new Vector3(x, 100f, 0f);
					button.ObjectSize = new Vector2(64f, 64f);
					x += 80f;
					string transition;
					if (button is GUI3DButton && Transitions.TryGetValue(go.name, out transition))
					{
						((GUI3DButton)button).ExcuteTransition = transition;
					}
				}
			}
		}
	}

	public static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		GUI3DObject target = go != null ? go.GetComponent<GUI3DObject>() : null;
		if (target == null)
		{
			Console.WriteLine("[start] no interface object " + name);
			return;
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
		Console.WriteLine("[start] scene " + Application.loadedLevelName + ", state " + state);
	}
}
