// Stand-in for the Unity engine: the members the scripts call, a player loop of fixed frames, and text for sound and screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var s = (GameObject)original;
			var g = new GameObject(s.name + "(Clone)") { tag = s.tag };
			foreach (var c in s.components) {
				g.components.Add(c.Clone(g));
			}
			g.transform.position = position;
			g.SetActive(s.active);
			return g;
		}

		/// <summary>
		/// This stub takes only a GameObject and removes it at once. Unity also accepts components
		/// and destroys objects at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) {
			var g = (GameObject)o;
			g.destroyed = true;
			g.active = false;
			Player.all.Remove(g);
		}

		public static void DontDestroyOnLoad(Object o) {
			((GameObject)o).kept = true;
		}

		public static T[] FindObjectsOfType<T>() {
			return Player.all.Where(g => g.active).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		internal bool active = true, awoken, kept;

		public GameObject(string name) {
			this.name = name;
			transform.gameObject = this;
			Player.all.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			active = value;
			if (value && !awoken) {
				awoken = true;
				Send("Awake");
			}
		}

		public static GameObject Find(string name) {
			return Player.all.FirstOrDefault(g => g.active && g.name == name);
		}

		internal void Send(string message, params object[] args) {
			foreach (var c in components.ToArray()) {
				c.Send(message, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone(GameObject g) {
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}

		internal void Send(string message, object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			var r = new Routine { owner = this, routine = routine };
			if (r.Step()) {
				Player.routines.Add(r);
			}
		}
	}

	class Routine {
		public MonoBehaviour owner;
		public IEnumerator routine;
		public float wait;

		public bool Step() {
			if ((wait -= Player.deltaTime) > 0) {
				return true;
			}
			if (!routine.MoveNext()) {
				return false;
			}
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public int sortingOrder;
	}

	/// <summary>
	/// Rigidbody2D is empty here, so nothing falls or moves by physics. In Unity a dynamic body has
	/// gravity.
	/// </summary>
	public class Rigidbody2D : Component {
	}

	public class BoxCollider2D : Component {
		public float width = 1, height = 1;

		internal bool Overlaps(Vector3 p, float w, float h) {
			var q = transform.position;
			return Math.Abs(p.x - q.x) * 2 < width + w && Math.Abs(p.y - q.y) * 2 < height + h;
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("music " + clip.name + " plays");
		}

		public void Stop() {
			Console.WriteLine("music stops");
		}

		/// <summary>
		/// This stub ignores the volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volume = 1) {
			Console.WriteLine("sound " + clip.name);
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return $"({x:F2}, {y:F2})";
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Application {
		public static void LoadLevel(int index) {
			SceneManagement.SceneManager.LoadScene(index);
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}
	}

	public class Camera {
		public static Camera main = new Camera();

		/// <summary>
		/// Both conversions return the position unchanged, unlike Unity's camera, so screen and
		/// world points are the same here.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			return position;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;

		/// <summary>
		/// This stub ignores the button number, unlike Unity, which reports each mouse button
		/// separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return Player.mouseHeld && !Player.wasHeld;
		}
	}

	// The Unity player's loop: the example moves Input.mousePosition, sets mouseHeld and runs frames.
	public static class Player {
		public const float deltaTime = 1 / 60f;
		public static bool mouseHeld;
		internal static bool wasHeld;
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		static GameObject pressed;

		public static void Frame() {
			for (int i = 0; i < all.Count; i++) {
				foreach (var c in all[i].components.ToArray()) {
					if (all[i].active && !c.started) {
						c.started = true;
						c.Send("Start", null);
					}
				}
			}
			if (mouseHeld && !wasHeld) {
				pressed = all.LastOrDefault(g => g.active && g.GetComponent<BoxCollider2D>()?.Overlaps(Input.mousePosition, 0, 0) == true);
				pressed?.Send("OnMouseDown");
			}
			if (mouseHeld) {
				pressed?.Send("OnMouseDrag");
			} else if (wasHeld) {
				pressed?.Send("OnMouseUp");
				pressed = null;
			}
			wasHeld = mouseHeld;
			foreach (var g in all.ToArray()) {
				if (g.active) {
					g.Send("Update");
				}
			}
			routines.RemoveAll(r => !r.owner.gameObject.active || !r.Step());
			var boxes = Object.FindObjectsOfType<BoxCollider2D>();
			var now = new HashSet<(GameObject, GameObject)>();
			// Here any two overlapping boxes get collision messages, with no Rigidbody2D needed.
			// In Unity, at least one of the pair must have one.
			foreach (var a in boxes) {
				foreach (var b in boxes) {
					if (a != b && a.Overlaps(b.transform.position, b.width, b.height)) {
						now.Add((a.gameObject, b.gameObject));
					}
				}
			}
			foreach (var p in now) {
				p.Item1.Send(touching.Contains(p) ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D { gameObject = p.Item2 });
			}
			foreach (var p in touching.Except(now)) {
				p.Item1.Send("OnCollisionExit2D", new Collision2D { gameObject = p.Item2 });
			}
			touching = now;
			int scene = SceneManagement.SceneManager.pending;
			if (scene >= 0) {
				SceneManagement.SceneManager.pending = -1;
				foreach (var g in all.Where(g => !g.kept).ToArray()) {
					Object.Destroy(g);
				}
				touching.Clear();
				Console.WriteLine("scene " + scene);
				SceneManagement.SceneManager.scenes[scene]();
				foreach (var g in all.ToArray()) {
					if (g.active) {
						g.SetActive(true);
					}
				}
			}
		}

		public static void Look() {
			foreach (var g in all.Where(g => g.active)) {
				foreach (var c in g.components) {
					if (c is SpriteRenderer || c is UI.Image) {
						var sprite = (c as SpriteRenderer)?.sprite ?? (c as UI.Image)?.sprite;
						Console.WriteLine(g.name + " " + (sprite?.name ?? "-") + " " + g.tag + " " + g.transform.position);
					}
				}
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static List<Action> scenes = new List<Action>();
		internal static int pending = -1;

		public static void LoadScene(int sceneBuildIndex) {
			pending = sceneBuildIndex;
		}
	}
}
