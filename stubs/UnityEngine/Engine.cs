// Stands in for the Unity engine: it runs frames, coroutines and level loads for a host.
// No rendering, physics or sound output.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side: it hands in the scene builder, runs frames and reads Quit.
	/// </summary>
	public static class Engine {
		public static System.Action<string> SceneBuilder;
		static float time;
		public static bool quit;
		internal static string load;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine {
			public IEnumerator e;
			public int frame;
			public float at;
		}

		/// <summary>
		/// Runs the coroutine to its next yield and keeps it until that wait is over.
		/// </summary>
		internal static void Step(IEnumerator e) {
			if (e.MoveNext()) {
				routines.Add(new Routine { e = e, frame = frame, at = e.Current is WaitForSeconds w ? time + w.seconds : 0 });
			}
		}

		/// <summary>
		/// One frame: Start and Update, the coroutines whose wait is over, a level load asked for,
		/// then Awake on each new component.
		/// </summary>
		public static void Frame(float dt) {
			frame++;
			time += dt;
			foreach (Component c in All()) {
				if (!c.started) {
					c.started = true;
					Call(c, "Start");
				}
				Call(c, "Update");
			}
			foreach (Routine r in routines.ToArray()) {
				if (r.frame < frame && r.at <= time && routines.Remove(r)) {
					Step(r.e);
				}
			}
			if (load != null) {
				objects.Clear();
				routines.Clear();
				Application.loadedLevelName = load;
				load = null;
				SceneBuilder(Application.loadedLevelName);
			}
			foreach (Component c in All()) {
				if (!c.awoken) {
					c.awoken = true;
					Call(c, "Awake");
				}
			}
			Input.Clear();
		}

		static Component[] All() {
			return objects.SelectMany(o => o.components).ToArray();
		}

		static void Call(Component c, string name) {
			c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name) {
			Engine.load = name;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	/// <summary>
	/// A level load under way. A coroutine that yields it goes with the old level once the load is done.
	/// </summary>
	public class AsyncOperation {
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate {
	}

	public enum KeyCode { Backspace = 8, Return = 13 }

	/// <summary>
	/// Holds what the host pressed or clicked, for one frame.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		static KeyCode? key;
		static bool click;

		public static void Press(KeyCode k) {
			key = k;
		}

		public static void Click(float x, float y) {
			mousePosition = new Vector3(x, y, 0);
			click = true;
		}

		internal static void Clear() {
			key = null;
			click = false;
		}

		public static bool GetKeyDown(KeyCode k) {
			return key == k;
		}

		public static bool GetMouseButtonDown(int button) {
			return click && button == 0;
		}
	}

	public static class Screen {
		public static int width;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		/// <summary>
		/// Serves a zero direction only: the hit is the first enabled collider that holds the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			foreach (GameObject o in Engine.objects) {
				Collider2D c = o.GetComponent<Collider2D>();
				Vector3 p = o.transform.position;
				if (c != null && c.enabled && System.Math.Abs(origin.x - p.x) * 2 <= c.size.x && System.Math.Abs(origin.y - p.y) * 2 <= c.size.y) {
					return new RaycastHit2D { collider = c };
				}
			}
			return new RaycastHit2D();
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1));
				} while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
				return v;
			}
		}
	}
}
