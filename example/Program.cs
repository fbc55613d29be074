// The host's part: builds the five scenes in code with their serialized fields set as the editor would
// (art and sound are blank placeholders that carry a name), loads scene 0, then plays frames from
// commands typed on standard input: wait S, key NAME, swipe DX DY, click Type.Method [N], show.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Seconds per frame: every command plays whole frames of 20 ms, so "wait 3" runs Math.Round(3
	/// / 0.02) = 150 frames.
	/// </summary>
	private const float Step = 0.02f;

	public static void Main ()
	{
		Launch ("playerprefs.txt");
		// Reads until standard input ends, one command per line; a failing command only prints a
		// line, so play goes on.
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Command (line);
			} catch (Exception e) {
				// Calls made through reflection wrap the thrown exception in a
				// TargetInvocationException, so the inner message is shown when there is one.
				Console.WriteLine ("? " + line + ": " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Launch (string prefsPath)
	{
		Host.Start (prefsPath, ("Splash", Splash), ("MainMenu", MainMenu), ("SelectLevel", SelectLevel), ("Loading", Loading), ("KickScene", KickScene));
	}

	public static void Command (string line)
	{
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault ()) {
		case "wait":
			// Math.Round rounds halves to even, so "wait 0.01" gives 0.5, which rounds to 0
			// frames, and "wait 0" plays none.
			for (int i = (int)Math.Round (float.Parse (word [1]) / Step); i > 0; i--)
				Host.Frame (Step);
			break;
		case "key":
			// The key is held for exactly one frame, because Host.Frame clears the input at the
			// end of each frame.
			Input.Set (Enum.Parse<KeyCode> (word [1]), false, false, Vector3.zero);
			Host.Frame (Step);
			break;
		case "swipe":
			// Press on one frame at the origin, release on the next at (DX, DY); because the press
			// is at zero, the release position is the swipe itself, which Kick turns into an aim
			// point.
			Input.Set (null, true, false, Vector3.zero);
			Host.Frame (Step);
			Input.Set (null, false, true, new Vector3 (float.Parse (word [1]), float.Parse (word [2]), 0));
			Host.Frame (Step);
			break;
		case "click":// What a UI button does
			string[] name = word [1].Split ('.');
			// The type is looked up by name in the game's own assembly, and the first active
			// component of that type is the target; an unknown type gives null and the command
			// fails.
			UnityEngine.Object target = UnityEngine.Object.FindObjectOfType (typeof (GameManager).Assembly.GetType (name [0]));
			// GetMethod with no flags finds public methods only, and N is passed as the single int
			// argument. No frame is played, so effects that need Start or Update need a wait
			// afterwards.
			target.GetType ().GetMethod (name [1]).Invoke (target, word.Length > 2 ? new object[] { int.Parse (word [2]) } : null);
			break;
		case "show":
			Console.WriteLine ("Scene " + SceneManager.GetActiveScene ().name);
			foreach (GameObject o in Host.Objects)
				Console.WriteLine ("  " + o.name + " " + (o.GetComponent<Text> ()?.text ?? o.GetComponent<Slider> ()?.value.ToString () ?? o.GetComponent<Image> ()?.sprite?.name));
			break;
		default:
			Console.WriteLine ("? commands: wait S, key NAME, swipe DX DY, click Type.Method [N], show");
			break;
		}
	}

	private static GameObject Make (string name, Transform parent = null, bool active = true)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		// During a scene build SetActive wakes nothing; an object made inactive keeps its scripts
		// asleep until something activates it.
		o.SetActive (active);
		return o;
	}

	private static T Add<T> (GameObject o, params object[] fields) where T : Component, new ()
	{// Sets serialized fields by name, value after name
		T component = o.AddComponent<T> ();
		for (int i = 0; i < fields.Length; i += 2)
			typeof (T).GetField ((string)fields [i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (component, fields [i + 1]);
		return component;
	}

	private static T[] Named<T> (params string[] names) where T : UnityEngine.Object, new ()
	{
		// Blank assets that carry only a name, which is enough for the printed sound lines and the
		// show command.
		return names.Select (n => new T { name = n }).ToArray ();
	}

	private static void Splash ()
	{
		Add<LoadingMenu> (Make ("LoadingMenu"), "LoadingBar", Make ("LoadingBar").transform);
	}

	private static void MainMenu ()
	{
		Make ("GlobalScript").AddComponent<GlobalScript> ();
		GameObject sound = Make ("SoundController");
		sound.AddComponent<AudioSource> ();
		AudioClip[] clip = Named<AudioClip> ("Button", "Whistle");
		// These clip names are what the printed sound lines show.
		Add<SoundController> (sound, "buttons", clip [0], "WhistleClip", clip [1]);
		Make ("MenuManager").AddComponent<MenuManager> ();
		PopUps ();
		Rating (Make ("RatingManager"));
		Make ("AdsManager").AddComponent<AdsManager> ();
	}

	private static void PopUps ()
	{
		// Both popups start inactive until PopUpManager activates them.
		Add<PopUpManager> (Make ("PopUpManager"), "QuitPopup", Make ("QuitPopup", null, false), "RatingPopup", Make ("RatingPopup", null, false));
	}

	private static void Rating (GameObject o)
	{
		// Build indices follow the order in Launch: 1 is MainMenu and 4 is KickScene.
		Add<RatingManager> (o, "MenuSceneIndex", 1, "LevelCompleteSceneIndex", 4, "LevelFailedSceneIndex", 4);
	}

	private static void SelectLevel ()
	{
		// Six lock icons, LockIcon1 to LockIcon6, all active when built.
		Add<SelectLevelManager> (Make ("SelectLevelManager"), "LockIcon", Enumerable.Range (1, 6).Select (i => Make ("LockIcon" + i)).ToArray ());
		Make ("AdsManager").AddComponent<AdsManager> ();
	}

	private static void Loading ()
	{
		Add<LoadingManager> (Make ("LoadingManager"), "LoadingBar", Make ("LoadingBar").transform);
	}

	private static void KickScene ()
	{// Data for 8 levels; level N uses index N - 1
		int[] target = { 10, 10, 10, 10, 10, 10, 11, 12 };
		GameObject game = Make ("GameManager");
		// The canvas starts inactive, so GameObject.Find and FindObjectOfType cannot see its HUD
		// children until it is shown.
		Transform canvas = Make ("MainCanvas", null, false).transform;
		Text[] hud = new[] { "LevelText", "TotalGoalText", "GoalText", "ChancesLeftText", "EarningText" }.Select (n => Make (n, canvas).AddComponent<Text> ()).ToArray ();
		Slider goalScale = Make ("GoalScale", canvas).AddComponent<Slider> ();
		GameObject goalShow = Make ("GoalShow");
		goalShow.AddComponent<Animation> ();
		// Offers sits inside the inactive ExtraChancePanel, and both offers start inactive too;
		// GameManager later gets the panel through offers.parent.
		Transform offers = Make ("Offers", Make ("ExtraChancePanel", null, false).transform).transform;
		Make ("VideoOffer", offers, false);
		Make ("PaidOffer", offers, false);
		GameObject complete = Make ("LevelCompletePanel", null, false), failed = Make ("LevelFailedPanel", null, false);
		Rating (complete);
		Rating (failed);
		GameObject countDown = Make ("CountDownpanel", null, false);
		countDown.AddComponent<Animation> ();
		Transform[] container = new Transform[8], spawn = new Transform[8];
		for (int level = 0; level < 8; level++) {// A hurdle and a ball spawn point per goal count
			container [level] = Make ("LevelContainer" + (level + 1)).transform;
			spawn [level] = Make ("BallSpawnPoints" + (level + 1)).transform;
			for (int goals = 0; goals < target [level]; goals++) {
				GameObject hurdle = Make ("Hurdle" + (level + 1) + "_" + goals, container [level], false);
				// Odd-numbered hurdles slide between x -3 and 3, 6 m in front of the goal.
				if (goals % 2 == 1)
					Add<ToAndFroMotion> (hurdle, "Pos1", new Vector3 (-3, 0, -6), "Pos2", new Vector3 (3, 0, -6), "speed", 2f);
				// Spawn x is goals % 5 - 2: goal counts 0 to 4 give -2 to 2, and count 5 is back
				// at -2. All spawn points lie 11 m before the goal line.
				Make ("SpawnPoint" + goals, spawn [level], false).transform.localPosition = new Vector3 (goals % 5 - 2, 0, -11);
			}
		}
		// 0.01 m of aim per swipe pixel, so a 100 pixel swipe moves the aim point 1 m.
		Add<Kick> (Make ("Ball"), "AimFactor", 0.01f);
		// A standard-size mouth, 7.32 by 2.44 m, at the origin, with 1 m corners.
		Add<GoalDetermine> (Make ("Goal"), "Width", 7.32f, "Height", 2.44f, "CornerSize", 1f);
		GameObject keeper = Make ("GoalKeeper");
		keeper.AddComponent<GoalKeeper> ();
		Add<ToAndFroMotion> (keeper, "Pos1", new Vector3 (-2.5f, 0, 0), "Pos2", new Vector3 (2.5f, 0, 0), "speed", 1.5f);
		// Range(5, 8) yields 5 to 12, so the eight reaches run 0.5, 0.6 and on up to 1.2 m.
		Add<GoalKeeperLevel> (Make ("GoalKeeperLevel"), "LevelReach", Enumerable.Range (5, 8).Select (i => i / 10f).ToArray ());
		Add<CameraManager> (Make ("CameraManager"), "MainCamera", Make ("Main Camera").transform, "Offset", new Vector3 (0, 1.5f, -3));
		GameObject sfx = Make ("SoundManager");
		sfx.AddComponent<AudioSource> ();
		// The clips are named after SOUND_NAME in enum order, so the enum value cast to int
		// indexes its own clip.
		Add<SoundManager> (sfx, "SoundClip", Named<AudioClip> (Enum.GetNames<SOUND_NAME> ()));
		sfx.AddComponent<SimpleSoundLogic> ();
		GameObject music = Make ("BG_Sound");
		// This is the only source built with a clip, so loading the scene plays "Music" once it is
		// awake.
		Add<AudioSource> (music, "clip", Named<AudioClip> ("Music") [0]);
		music.AddComponent<MusicManager> ();
		Make ("AdsManager").AddComponent<AdsManager> ();
		PopUps ();
		game.AddComponent<AudioSource> ();
		AudioClip[] crowd = Named<AudioClip> ("CrowdCheering", "CrowdOut");
		// Chances per level run from 12 to 15, two levels at each value; the only keeper body is
		// the GoalKeeper object.
		Add<GameManager> (game, "Chances", new[] { 12, 12, 13, 13, 14, 14, 15, 15 }, "TargetPoint", target, "GoalKeeperBody", new[] { keeper },
			"GoalScale", goalScale, "LevelText", hud [0], "TotalGoalText", hud [1], "GoalText", hud [2], "ChancesLeftText", hud [3], "EarningText", hud [4],
			"GoalShow", goalShow, "CrowdCheering", crowd [0], "CrowdOut", crowd [1], "ExtraChancePanel", offers.parent.gameObject);
		Add<LevelManager> (game, "LevelContainer", container, "BallSpawnPoints", spawn, "LevelCompletePanel", complete, "LevelFailedPanel", failed,
			"PausePanel", Make ("PausePanel", null, false), "LevelTime", new[] { 0, 60, 0, 90, 0, 120, 0, 150f },
			"InfiniteTimeSymbol", Make ("InfiniteTimeSymbol", null, false), "TimerText", Make ("TimerText", null, false).AddComponent<Text> (),
			"GoalKeeperMaterial", new Material { name = "GoalKeeper" }, "GoalKeeperTexture", Named<Texture> ("Kit1", "Kit2", "Kit3"),
			"Floor", Make ("Floor").AddComponent<Renderer> (), "FloorMaterial", Named<Material> ("Grass1", "Grass2"), "CountDownpanel", countDown,
			"MainCanvas", canvas.gameObject, "CountDownImage", Make ("CountDownImage", countDown.transform).AddComponent<Image> (),
			"CountDownSprite", Named<Sprite> ("3", "2", "1"));
	}
}
