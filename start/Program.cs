// The start: does the engine's part and no more. It builds the first scene (Startup) with the
// game's own components, builds each scene the game then loads by name through the stand-in's
// Host.SceneBuilder, runs the frame loop, and feeds typed input lines to the stand-in's Input.
//
// Input lines (one a line, from the console or a piped file):
//   wait S        run the frame loop for S seconds (60 frames a second)
//   key NAME [S]  press a key (a UnityEngine.KeyCode name, e.g. Escape) and release it at once or
//                 after S seconds; in a run: arrows steer, X jumps, Z brakes, Space swipes
//   tap NAME      press and release the mouse at the named interface object's position
//   state         print the loaded scene, the interface's current state and where the player is
//   quit          leave the game
// At the end of the input the game quits.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	// Each scene: objects as "Name: Component, Component" lines; "Parent/Name" puts an object under
	// another, "Name*N" makes N alike (Name1 to NameN), and "; field=Path, ..." sets the fields
	// that the editor would set (see Wire). Only the objects that hold the scene's logic: no art,
	// no layout. As in a loaded scene, each root object wakes once all objects are made, in the
	// order of the lines; then the interface's screens other than its current one are hidden. The
	// objects under a root named Prefabs stay asleep: they are the originals the scene copies. A
	// component whose class is not in the build yet is skipped with a note.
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
		{ "InGame", Run("DefaultTrackGenerator", "",
			"GUI/InGameMenu: GUI3D",
			"GUI/ResultScreen: GUI3D, ResultScreen; scoreAddition=GUI/ResultScreen/ScoreBonus, coinAddition=GUI/ResultScreen/CoinBonus, barExp=GUI/ResultScreen/ExpBar, barText=GUI/ResultScreen/Exp, highScore=GUI/ResultScreen/Highscore, button=GUI/ResultScreen/NextButton",
			"GUI/ResultScreen/ScoreBonus: GUI3DText",
			"GUI/ResultScreen/CoinBonus: GUI3DText",
			"GUI/ResultScreen/ExpBar: GUI3DProgressBar",
			"GUI/ResultScreen/Exp: GUI3DText",
			"GUI/ResultScreen/Highscore: GUI3DText",
			"GUI/ResultScreen/NextButton: GUI3DButton",
			"GUI/MysteryBox: GUI3D",
			"GUI/MysteryBox/SkipButton: GUI3DButton",
			"GUI/TryAgain: GUI3D",
			"GUI/TryAgain/RestartButton: GUI3DButton",
			"GUI/TryAgain/MenuButton: GUI3DButton") },
		// The race track is the main one (the first); the default generator is there because the
		// player's score reads the run's location from it.
		{ "Versus", Run("VersusTrackGenerator, DefaultTrackGenerator", ", GhostRecorder",
			"GUI/VersusInGameMenu: GUI3D",
			"GUI/VersusResultScreen: GUI3D, VersusResultScreen; title=GUI/VersusResultScreen/Title",
			"GUI/VersusResultScreen/Title: GUI3DText",
			"GUI/VersusTryAgain: GUI3D",
			"GUI/VersusTryAgain/RestartButton: GUI3DButton",
			"GUI/VersusTryAgain/MenuButton: GUI3DButton") },
		{ "Credits", new[] {
			"Credits: Credits",
			"Sound: SoundManager, SoundListCredits",
		} },
	};

	// The objects of a run (InGame and Versus scenes): the player, the track with its main generator,
	// the versus start lights (awake before VersusManager, which shows them), the game's managers,
	// the world, the camera, the sounds, the interface with the screens both scenes show, the
	// introduction and the originals the scene copies; then the scene's own lines.
	private static string[] Run(string generator, string managers, params string[] lines)
	{
		List<string> objects = new List<string>
		{
			"Player: CharacterController, PlayerAvatarFlags, AvatarAttributes, PlayerInventory, AvatarPhysics, PlayerAvatarInput, AvatarAnimation, AvatarStateMachine, PlayerAvatarScore, PlayerAvatarAdrenaline, PlayerAvatarMagnet, PlayerAvatar, CharHelper; shadow=Player/Shadow, avatarGameObject=Player/Body",
			"Player/Shadow: MeshFilter, MeshRenderer",
			"Player/Body: Animator",
			"Player/Collisions: PlayerCollisionBroadcaster",
			"Track: TrackManager, " + generator + ", TutorialTrackGenerator, IntroductionTrackGenerator",
			"Semaphore: GUI3DTransition, VersusSemaphoreGUI; transition=Semaphore, redLights=Semaphore/Red, yellowLights=Semaphore/Yellow, greenLights=Semaphore/Green",
			"Semaphore/Red:",
			"Semaphore/Red/Light*5:",
			"Semaphore/Yellow:",
			"Semaphore/Yellow/Light*5:",
			"Semaphore/Green:",
			"Semaphore/Green/Light*5:",
			"Game: GameModeManager, GameLogic, PauseManager, MogaInput, DifficultyParameters, MissionsManager, MobMissionManager, VersusManager, VersusListManager, PowerUpManager, EarlyStartManager, GhostManager, LevelUpManager, RewardsManager, ScreenSplatManager, AccessoryManager, VehicleFactory, CharBuilder" + managers + "; splatPrefab=Prefabs/Splat",
			"World: LightingManager, SurfaceLightingManager, LightningPool, FlashFX, FogShaderManager, ParticleSystemManager, NpcManager, ReaperManager, BirdManager, AirThingsSpawnerManager, ItemPlacerManager, PickupSpawnerManager, DecorationManager, WindManager, MeteorPool; skyboxMaterial=World/Sky",
			"World/Sky: MeshRenderer",
			"World/Weather: WeatherManager; weathers=World/Weather",
			"World/Weather/Lightning: WeatherLightning; weatherType=Lightning, parametersPerLevel=1, meteorStormVortex=World/Weather/Lightning/Vortex, vortexMesh=World/Weather/Lightning/Vortex",
			"World/Weather/Lightning/Vortex: MeshFilter, MeshRenderer",
			"World/Weather/Blizzard: WeatherBlizzard; weatherType=Blizzard, parametersPerLevel=1",
			"World/Weather/Meteors: WeatherMeteorShower; weatherType=Meteor, parametersPerLevel=1, meteorStormVortex=World/Weather/Meteors/Vortex, vortexMesh=World/Weather/Meteors/Vortex",
			"World/Weather/Meteors/Vortex: MeshFilter, MeshRenderer",
			"Sun: Light, SunCycleManager",
			"Camera: Camera, CameraFollowPlayer, CameraWeatherEffects",
			"Sound: SoundManager, SoundListInGame, InGameMusicMgr",
			"GUI: GUI3DManager, GUI3DTransitionManager, InGameTransitions, GUI3DPopupManager",
			"GUI/Hud: GUI3D, AccelerationManager, HudVisibilityManager; leftButton=GUI/Hud/leftbutton, rightButton=GUI/Hud/rightbutton, jumpButton=GUI/Hud/jump, addspeedButton=GUI/Hud/addspeed, brakeButton=GUI/Hud/brake, spurtButton=GUI/Hud/Spurt/spurt, spurt1Button=GUI/Hud/Spurt1/spurt1, spurtNumText=GUI/Hud/Spurt/Count, JetpackText=GUI/Hud/JetpackText, ChongciShowText=GUI/Hud/ChongciText, HuaxuecheShowText=GUI/Hud/HuaxuecheText",
			"GUI/Hud/leftbutton: GUI3DButton",
			"GUI/Hud/rightbutton: GUI3DButton",
			"GUI/Hud/jump: GUI3DButton",
			"GUI/Hud/addspeed: GUI3DButton",
			"GUI/Hud/brake: GUI3DButton",
			"GUI/Hud/Spurt: GUI3DObject",
			"GUI/Hud/Spurt/spurt: GUI3DButton",
			"GUI/Hud/Spurt/Count: GUI3DText",
			"GUI/Hud/Spurt1: GUI3DObject",
			"GUI/Hud/Spurt1/spurt1: GUI3DButton",
			"GUI/Hud/JetpackText: GUI3DText",
			"GUI/Hud/ChongciText: GUI3DText",
			"GUI/Hud/HuaxuecheText: GUI3DText",
			"GUI/Hud/Head: AvatarHeadGUI",
			"GUI/LifeLost: GUI3D, GUI3DTransition, LifeLostManager; Container=GUI/LifeLost/Lives",
			"GUI/LifeLost/Lives:",
			"GUI/IntroHud: GUI3D",
			"GUI/Resurrect: GUI3D, ResurrectGUI; Button=GUI/Resurrect/ResurrectButton, ClickToContinue=GUI/Resurrect/ContinueButton, ResurrectCost=GUI/Resurrect/Cost, Skully_Icon=GUI/Resurrect/SkullyIcon, Cost_Icon=GUI/Resurrect/CostIcon, ResrrectText=GUI/Resurrect/FreeText, TimeBar=GUI/Resurrect/TimeBar, TimingNum=GUI/Resurrect/Timing, RecordScore=GUI/Resurrect/Record",
			"GUI/Resurrect/ResurrectButton: GUI3DButton",
			"GUI/Resurrect/ContinueButton: GUI3DButton",
			"GUI/Resurrect/Cost: GUI3DText",
			"GUI/Resurrect/SkullyIcon: GUI3DObject",
			"GUI/Resurrect/CostIcon: GUI3DObject",
			"GUI/Resurrect/CostIcon/Coin_Icon: GUI3DObject",
			"GUI/Resurrect/FreeText: GUI3DText",
			"GUI/Resurrect/TimeBar: GUI3DProgressBar",
			"GUI/Resurrect/Timing: GUI3DText",
			"GUI/Resurrect/Record: GUI3DText",
			"Intro: Animation, IntroductionManager; introductionContainer=Intro/Container, introCamera=Intro/Camera",
			"Intro/Container:",
			"Intro/Camera: Camera",
			"Prefabs:",
			"Prefabs/Splat: ScreenSplat; childMesh=Prefabs/Splat/Mesh",
			"Prefabs/Splat/Mesh: MeshFilter, MeshRenderer",
		};
		objects.AddRange(lines);
		return objects.ToArray();
	}

	// The transition that each button runs, and the state an InGame scene starts from.
	private static readonly Dictionary<string, string> Transitions = new Dictionary<string, string>
	{
		{ "PlayButton", "LoadInGame" }, { "SettingsButton", "GoSettings" }, { "ShopButton", "GoShop" },
		{ "CreditsButton", "GoCredits" }, { "BackButton", "Back" }, { "RestartButton", "LoadInGame" },
		{ "MenuButton", "LoadMainMenu" }, { "SkipButton", "GoNext" },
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
				string[] keyWords = arg.Split(' ');
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), keyWords[0], true);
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
			case "quit":
				Host.Quit();
				break;
			default:
				Console.WriteLine("? wait S | key NAME [S] | tap NAME | state | quit");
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
		List<string> entries = new List<string>();
		foreach (string entry in objects)
		{
			int star = entry.IndexOf('*');
			int copies = star < 0 ? 1 : int.Parse(entry.Substring(star + 1, entry.IndexOf(':') - star - 1));
			for (int i = 1; i <= copies; i++)
			{
				entries.Add(star < 0 ? entry : entry.Substring(0, star) + i + entry.Substring(entry.IndexOf(':')));
			}
		}
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		List<GameObject> roots = new List<GameObject>();
		List<GameObject> screens = new List<GameObject>();
		float x = 100f;
		foreach (string entry in entries)
		{
			string[] parts = entry.Split(':', ';');
			string path = parts[0].Trim();
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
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
			foreach (string component in parts[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Type type = Type.GetType(component.Trim() + ", Game") ?? typeof(GameObject).Assembly.GetType("UnityEngine." + component.Trim());
				if (type == null)
				{
					Console.WriteLine("[start] " + component.Trim() + " is not in the build yet");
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
		foreach (string entry in entries)
		{
			string[] parts = entry.Split(':', ';');
			if (parts.Length > 2)
			{
				Wire(made[parts[0].Trim()], parts[2], made);
			}
		}
		foreach (GameObject root in roots)
		{
			root.SetActive(root.name != "Prefabs");
		}
		foreach (GameObject screen in screens)
		{
			if (screen.name != GUI3DManager.Instance.TransitionManager.ActiveGUI)
			{
				screen.SetActive(false);
			}
		}
	}

	// "field=Path, field=Path": a field of the object's components that the editor would set, given
	// the object at Path (as a GameObject, its renderer's material or its component of the field's
	// type, Transform included; an array gets that of each child of Path). "field=N" gives an
	// array field N elements with their default values, "field=Name" an enum field its value.
	private static void Wire(GameObject go, string fields, Dictionary<string, GameObject> made)
	{
		foreach (string pair in fields.Split(','))
		{
			string[] words = pair.Split('=');
			string path = words[1].Trim();
			foreach (Component c in go.GetComponents<Component>())
			{
				System.Reflection.FieldInfo field = c.GetType().GetField(words[0].Trim());
				if (field == null)
				{
					continue;
				}
				Type type = field.FieldType;
				int count;
				if (type.IsArray)
				{
					List<object> items = new List<object>();
					if (int.TryParse(path, out count))
					{
						for (int i = 0; i < count; i++)
						{
							items.Add(Activator.CreateInstance(type.GetElementType()));
						}
					}
					else
					{
						foreach (Transform child in made[path].transform)
						{
							items.Add(type.GetElementType() == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(type.GetElementType()));
						}
					}
					Array array = Array.CreateInstance(type.GetElementType(), items.Count);
					Array.Copy(items.ToArray(), array, items.Count);
					field.SetValue(c, array);
				}
				else if (type.IsEnum)
				{
					field.SetValue(c, Enum.Parse(type, path));
				}
				else
				{
					GameObject value = made[path];
					field.SetValue(c, type == typeof(GameObject) ? value : type == typeof(Material) ? value.renderer.material : (object)value.GetComponent(type));
				}
				break;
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
		if (MonoBehaviorSingleton<CharHelper>.IsAvailable() && CharHelper.GetAvatar() != null)
		{
			PlayerAvatar avatar = CharHelper.GetAvatar();
			Console.WriteLine("[start] player " + avatar.avatarStateMachine.GetCurrentState() + " at " + avatar.trans.position + ", " + (int)avatar.flags.travelledDistance + " m, score " + avatar.flags.score + ", skullies " + avatar.flags.collectedCoins + ", lives " + avatar.inventory.GetLives());
		}
	}
}
