/*
 * Drives the game from the console in place of the Unity player. Start hands Build to Engine as
 * its scene builder and asks for StartScreen, and Engine.Frame does each load by calling Build
 * with the level name. Main splits each input line on spaces for Do, which presses a key, clicks,
 * or calls into Game, CameraEffects or AudioTalk, then runs its frames. State then prints what the
 * statics filled by Build hold.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: builds the levels as their scene files hold them, runs frames and
/// turns typed lines into key presses, clicks and the calls that the rest of the game makes.
/// </summary>
public static class Player {

	public const float Dt = 0.02f;
	/// <summary>
	/// Set by Build and read by State. On StartScreen only pause and resume are rebuilt, and a null
	/// gui keeps State from reading the rest.
	/// </summary>
	static SpriteRenderer pause, resume, captain, monkey;
	static GUIText gui;
	public static AudioSource audio;
	public static Camera cam;

	/// <summary>
	/// An 800 x 600 screen on the StartScreen level.
	/// </summary>
	public static void Start() {
		Screen.width = 800;
		Engine.SceneBuilder = Build;
		Engine.quit = false;
		Application.LoadLevel("StartScreen");
		// LoadLevel only records the name. This frame does the load, calls Build and then runs
		// Awake on the new components.
		Engine.Frame(Dt);
	}

	public static void Build(string level) {
		cam = new GameObject("Main Camera").AddComponent<Camera>();
		Buttons buttons = new GameObject("Buttons").AddComponent<Buttons>();
		// Pause and resume share a spot, so a click reaches only the one whose collider is
		// enabled, since Raycast skips disabled colliders.
		pause = buttons.btnPause = Button("Pause", EButton.PAUSE, 700, 550, level == "Game");
		resume = buttons.btnResume = Button("Resume", EButton.RESUME, 700, 550, false);
		gui = null;
		if (level == "StartScreen") {
			Button("Play", EButton.PLAY, 700, 300, true);
			return;
		}
		cam.transform.position = new Vector3(0, 0, -10);
		cam.gameObject.AddComponent<CameraEffects>();
		new GameObject("Game").AddComponent<Game>();
		Button("RestartPause", EButton.RESTART_PAUSE, 640, 450, true);
		Button("Restart", EButton.RESTART, 400, 300, true);
		AudioTalk talk = new GameObject("AudioTalk").AddComponent<AudioTalk>();
		audio = talk.gameObject.AddComponent<AudioSource>();
		gui = talk.gui = new GameObject("Caption").AddComponent<GUIText>();
		gui.enabled = false;
		captain = Sprite("TalkCaptain", false);
		captain.gameObject.AddComponent<Animator>();
		talk.talkCaptain = captain.gameObject;
		monkey = Sprite("TalkMonkey", false);
		talk.talkMonkey = monkey.gameObject;
		foreach (FieldInfo f in typeof(AudioTalk).GetFields()) {
			if (f.FieldType == typeof(AudioClip)) {
				// Each public AudioClip field of AudioTalk gets a clip named after the field, so
				// the played= name in State tells which field was played.
				f.SetValue(talk, new AudioClip { name = f.Name, length = 1.5f });
			}
		}
	}

	static SpriteRenderer Sprite(string name, bool shown) {
		SpriteRenderer sprite = new GameObject(name).AddComponent<SpriteRenderer>();
		sprite.enabled = shown;
		return sprite;
	}

	static SpriteRenderer Button(string name, EButton type, float x, float y, bool shown) {
		SpriteRenderer sprite = Sprite(name, shown);
		sprite.transform.position = new Vector3(x, y, 0);
		sprite.gameObject.AddComponent<BaseButton>().ButtonType = type;
		Collider2D collider = sprite.gameObject.AddComponent<Collider2D>();
		// The hit box is centred on the position: a button at (700, 550) takes clicks with x from
		// 660 to 740 and y from 510 to 590.
		collider.size = new Vector2(80, 80);
		collider.enabled = shown;
		return sprite;
	}

	public static string State() {
		string s = Application.loadedLevelName + " paused=" + Game.Paused + " sound=" + Game.AudioEnabled + " pause=" + Shown(pause.enabled) + " resume=" + Shown(resume.enabled);
		if (gui == null) {
			return s;
		}
		string clip = audio.played.Count == 0 ? "none" : audio.played[audio.played.Count - 1].name;
		return s + " caption=\"" + gui.text + "\" " + Shown(gui.enabled) + " captain=" + Shown(captain.enabled)
			+ " AnimStatus=" + captain.GetComponent<Animator>().GetInteger("AnimStatus") + " monkey=" + Shown(monkey.enabled)
			+ " played=" + clip + " camera=" + cam.transform.position;
	}

	static string Shown(bool shown) {
		return shown ? "shown" : "hidden";
	}

	/// <summary>
	/// Does one typed line and runs its frames; false for a line it doesn't know.
	/// </summary>
	static bool Do(string[] a) {
		bool game = Application.loadedLevelName == "Game";
		float f = 0, y;
		// Invariant culture, so 0.5 parses whatever the machine's locale.
		bool number = a.Length > 1 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f);
		int frames = 1;
		switch (a.Length == 0 ? "" : a[0]) {
			case "key" when a.Length == 2 && Enum.TryParse(a[1], out KeyCode key):
				Input.Press(key);
				break;
			case "click" when number && a.Length == 3 && float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y):
				Input.Click(f, y);
				break;
			case "wait" when number:
				// wait 1 gives 1 / 0.02 = 50 frames, while wait 0.005 rounds to 0 and runs none.
				frames = (int)Math.Round(f / Dt);
				break;
			case "shake" when number && game:
				CameraEffects.Current.Shake(f);
				break;
			case "gameover":
				Game.GameOver = true;
				break;
			case "say" when game && a.Length > 1:
				// Only public instance methods declared on AudioTalk itself that return void. A
				// one-parameter method gets false only when the third word is false, and true
				// otherwise.
				MethodInfo m = typeof(AudioTalk).GetMethod(a[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m == null || m.ReturnType != typeof(void)) {
					return false;
				}
				m.Invoke(AudioTalk.Current, m.GetParameters().Length == 0 ? null : new object[] { a.Length < 3 || a[2] != "false" });
				break;
			default:
				return false;
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame(Dt);
			// Each frame is followed by 20 ms of sleep, roughly the pace Dt stands for.
			Thread.Sleep(20);
		}
		return true;
	}

	public static void Main() {
		Start();
		Console.WriteLine(State());
		string line;
		// Ends at end of input, or once Application.Quit has set Engine.quit during a frame.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? State() : "unknown line: " + line);
		}
		if (Engine.quit) {
			Console.WriteLine("quit");
		}
	}
}
