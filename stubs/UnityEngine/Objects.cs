// Stands in for the Unity engine: its objects and components, holding what the scripts set and
// remembering what they played, with no rendering, physics or sound output.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class HideInInspector : System.Attribute {
	}

	/// <summary>
	/// A new object belongs to the level being built and goes when another level is loaded.
	/// </summary>
	public class GameObject {
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Unlike Unity, which calls Awake inside AddComponent on an active object, this stub
		/// defers Awake to the end of the next Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(routine);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
	}

	/// <summary>
	/// Takes a hit within size around its transform's position.
	/// </summary>
	public class Collider2D : Behaviour {
		public Vector2 size;
	}

	/// <summary>
	/// The camera maps a screen pixel to one world unit.
	/// </summary>
	public class Camera : Behaviour {
		public static Camera main {
			// Takes the first camera found, of any tag, where Unity wants the MainCamera tag.
			get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>
		/// Returns the position unchanged, unlike Unity, which converts screen pixels through the
		/// camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public class AudioClip {
		public string name;
		public float length;
	}

	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, int> values = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			values[name] = value;
		}

		public int GetInteger(string name) {
			return values[name];
		}
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(); }
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}
	}
}
