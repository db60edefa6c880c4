// Stand-in for the Unity 4 engine (UnityEngine), not Unity itself: a plain text host that runs the
// game's scripts frame by frame, with box physics, clock-driven animation and audio, and that prints
// what a player would see and hear. Only the members that src/ and example/ call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate (Object original) {
			return Instantiate(original, Of(original).transform.position, Quaternion.identity);
		}

		// Clones the object with its components into the running scene; Awake and OnEnable run at once.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// A copy keeps the source's name in this stub, unlike Unity, which adds "(Clone)" to
			// the name of an instantiated object.
			GameObject source = Of(original), copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.components = source.components.Select(c => c.CloneTo(copy)).ToList();
			copy.transform.position = position;
			Host.Add(copy);
			Host.Print(copy, "appears at " + position.x + ", " + position.y);
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) { Host.destroyed.Add(Of(obj)); }
		public static void DontDestroyOnLoad (Object target) { Of(target).kept = true; }
		static GameObject Of (Object o) { return o as GameObject ?? ((Component)o).gameObject; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, inScene;

		public GameObject (string name) : this(name, true) {}
		// With inScene false it is a prefab, out of the scene until instantiated.
		public GameObject (string name, bool inScene) {
			this.name = name;
			AddComponent<Transform>();
			if (inScene) Host.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Here SetActive only sets the flag and prints a line, unlike Unity, which also sends
		/// OnDisable or OnEnable to the object's scripts.
		/// </summary>
		public void SetActive (bool value) {
			if (active != value) Host.Print(this, "active " + value);
			active = value;
		}
		/// <summary>
		/// A message that no component answers is ignored here, unlike Unity's SendMessage, which
		/// by default logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName) { Host.Send(this, methodName); }
		public static GameObject Find (string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		// Fields are copied, so references to prefabs are kept.
		internal Component CloneTo (GameObject copy) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = copy;
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		// Runs to its first yield at once; each `yield return null` resumes a frame later.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext()) Host.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
		public void StartCoroutine (string methodName) { StartCoroutine((IEnumerator)Host.Call(this, methodName)); }
	}

	public class Transform : Component {
		public Vector3 position;
		public void Translate (Vector3 translation, Space relativeTo) { position = position + translation; }
	}

	public enum Space { World }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Keeps only the scale, which is all that the GUI layout uses.
	public struct Matrix4x4 {
		public float m00, m11;
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { m00 = s.x, m11 = s.y }; }
	}

	public struct Rect {
		/// <summary>
		/// This stub's constructor discards its arguments, unlike Unity's Rect, which stores the
		/// position and size.
		/// </summary>
		public Rect (float x, float y, float width, float height) {}
	}

	public struct Color {
		string name;
		public static Color white { get { return new Color { name = "white" }; } }
		public static Color yellow { get { return new Color { name = "yellow" }; } }
		public override string ToString () { return name; }
	}

	public static class Mathf {
		public static int Min (int a, int b) { return Math.Min(a, b); }
		public static float Abs (float f) { return Math.Abs(f); }
	}

	public static class Time {
		/// <summary>
		/// Here deltaTime is a fixed 0.02 and FixedUpdate runs once per Step, unlike Unity, where
		/// deltaTime varies and FixedUpdate can run zero or several times a frame.
		/// </summary>
		public static float time, deltaTime = 0.02f;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		public static int Range (int min, int max) { return random.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public enum KeyCode { Space, Escape }
	public enum TouchPhase { Began }
	public struct Touch { public TouchPhase phase; }

	// The host sets key and touchCount for one frame.
	public static class Input {
		public static KeyCode? key;
		public static int touchCount;
		public static bool GetKeyDown (KeyCode k) { return key == k; }
		/// <summary>
		/// Any index gives a Began touch in this stub, unlike Unity, which throws for an index that
		/// is not below touchCount.
		/// </summary>
		public static Touch GetTouch (int index) { return new Touch { phase = TouchPhase.Began }; }
	}

	public enum RuntimePlatform { Android, WindowsWebPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;
		public static void Quit () { Host.quit = true; Host.Print(Host.current, "quit"); }
		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { Host.nextLevel = name; }
	}

	public class Camera : Component {
		float size;
		/// <summary>
		/// This stub takes the first camera on any active object, unlike Unity, which takes a
		/// camera on an object tagged "MainCamera".
		/// </summary>
		public static Camera main { get { return Host.Live().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
		public float orthographicSize {
			get { return size; }
			set { size = value; Host.Print(gameObject, "orthographicSize " + value); }
		}
	}

	public class Font : Object {}
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle {
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		internal static string label;
		public static void Label (Rect position, string text, GUIStyle style) {
			if (text != label) Host.Print(Host.current, "label " + text);
			label = text;
		}
	}

	public class GUIText : Component {
		string shown;
		Color tint = Color.white;
		public int fontSize;
		public string text {
			get { return shown; }
			set { if (value != shown) Host.Print(gameObject, "text " + value); shown = value; }
		}
		public Color color {
			get { return tint; }
			set { if (!value.Equals(tint)) Host.Print(gameObject, "color " + value); tint = value; }
		}
	}

	// Plays the clips that the host gives it; a clip's end sends its message to the object.
	public class Animator : Component {
		public class Clip {
			public float length;
			public string end;
			// The object's collider is on while this clip plays.
			public bool collider;
		}
		public Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		// The clip that plays when the object starts.
		public string entry;
		public float speed = 1;
		Clip playing;
		float time;
		HashSet<string> bools;

		void Start () { if (entry != null) Play(entry); }

		public void Play (string stateName) {
			Host.Print(gameObject, "play " + stateName);
			Switch(clips.GetValueOrDefault(stateName));
		}

		public void SetBool (string name, bool value) {
			bools = bools ?? new HashSet<string>();
			if (value == bools.Contains(name)) return;
			if (value) bools.Add(name); else bools.Remove(name);
			Host.Print(gameObject, name + " " + value);
			if (value && clips.ContainsKey(name)) Play(name);
		}

		internal void Advance () {
			if (playing == null || (time += Time.deltaTime * speed) < playing.length) return;
			string end = playing.end;
			Switch(null);
			if (end != null) Host.Send(gameObject, end);
		}

		void Switch (Clip next) {
			Collider2D box = GetComponent<Collider2D>();
			if (box != null && playing != null && playing.collider) box.enabled = false;
			if (box != null && next != null && next.collider) box.enabled = true;
			playing = next;
			time = 0;
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		float startedAt = -1;
		public bool isPlaying { get { return startedAt >= 0 && (loop || Time.time < startedAt + clip.length / pitch); } }
		public void Play () {
			startedAt = Time.time;
			Host.Print(gameObject, "sound " + clip.name + (loop ? " (loop)" : ""));
		}
		public void PlayOneShot (AudioClip clip) { Host.Print(gameObject, "sound " + clip.name); }
	}

	// Mass 1 and no gravity: gravityScale is only kept.
	public class Rigidbody2D : Component {
		public Vector2 velocity, force;
		public float drag, angularDrag, gravityScale = 1;
		public bool fixedAngle = true;
		public void AddForce (Vector2 f) { force.x += f.x; force.y += f.y; }
	}

	// A box.
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1), offset;
		public bool isTrigger, enabled = true;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
	}

	// The host's side: the scenes, the frame step and the printed lines.
	public static class Host {
		static List<KeyValuePair<string, Action>> scenes;
		static List<GameObject> scene = new List<GameObject>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static bool loading;
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static GameObject current;
		internal static string nextLevel;
		public static bool quit;

		// Clears what a former run left and loads the first scene; a scene's index is its place in the list.
		public static void Run (List<KeyValuePair<string, Action>> list) {
			foreach (GameObject g in scene.ToList()) Remove(g);
			coroutines.Clear();
			touching.Clear();
			Time.time = 0;
			quit = false;
			GUI.label = null;
			scenes = list;
			Load(list[0].Key);
		}

		public static IEnumerable<GameObject> Live () { return scene.Where(g => g.active); }

		public static void Print (string who, string what) { Console.WriteLine("{0:0.00} {1}: {2}", Time.time, who, what); }
		internal static void Print (GameObject g, string what) { if (g == null || g.inScene) Print(g == null ? "Application" : g.name, what); }

		internal static void Add (GameObject g) {
			g.inScene = true;
			scene.Add(g);
			if (!loading) Wake(g);
		}

		static void Wake (GameObject g) {
			Send(g, "Awake");
			Send(g, "OnEnable");
		}

		static void Remove (GameObject g) {
			Send(g, "OnDisable");
			g.inScene = false;
			scene.Remove(g);
		}

		static void Load (string name) {
			foreach (GameObject g in scene.Where(g => !g.kept).ToList()) Remove(g);
			Application.loadedLevel = scenes.FindIndex(s => s.Key == name);
			Print("Application", "scene " + name);
			int first = scene.Count;
			loading = true;
			scenes[Application.loadedLevel].Value();
			loading = false;
			foreach (GameObject g in scene.Skip(first).ToList()) Wake(g);
		}

		// Sends a message to every component of an active object, private methods included.
		internal static void Send (GameObject g, string method, params object[] args) {
			if (!g.active) return;
			foreach (Component c in g.components.ToList()) Call(c, method, args);
		}

		internal static object Call (Component c, string method, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return null;
			GameObject caller = current;
			current = c.gameObject;
			try { return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
			finally { current = caller; }
		}

		// One frame: Start, FixedUpdate, physics, Update, coroutines, animators, OnGUI, then destroys and a level load.
		public static void Step () {
			Time.time += Time.deltaTime;
			List<GameObject> live = Live().ToList();
			foreach (GameObject g in live)
				foreach (Component c in g.components.ToList())
					if (g.active && !c.started) { c.started = true; Call(c, "Start"); }
			Each(live, "FixedUpdate");
			Physics(live);
			Each(live, "Update");
			foreach (var r in coroutines.ToList())
				if (!r.Key.gameObject.inScene || !r.Value.MoveNext()) coroutines.Remove(r);
			foreach (GameObject g in live.Where(g => g.inScene && g.GetComponent<Animator>() != null)) g.GetComponent<Animator>().Advance();
			Each(live, "OnGUI");
			Input.key = null;
			Input.touchCount = 0;
			foreach (GameObject g in destroyed) Remove(g);
			destroyed.Clear();
			string level = nextLevel;
			nextLevel = null;
			if (level != null) Load(level);
		}

		static void Each (List<GameObject> live, string method) {
			foreach (GameObject g in live) if (g.inScene) Send(g, method);
		}

		static void Physics (List<GameObject> live) {
			float dt = Time.deltaTime;
			foreach (GameObject g in live) {
				Rigidbody2D b = g.rigidbody2D;
				if (b == null) continue;
				float keep = Math.Max(0, 1 - b.drag * dt);
				b.velocity = new Vector2((b.velocity.x + b.force.x * dt) * keep, (b.velocity.y + b.force.y * dt) * keep);
				b.force = new Vector2();
				g.transform.position = g.transform.position + new Vector3(b.velocity.x, b.velocity.y, 0) * dt;
			}
			List<Collider2D> boxes = live.SelectMany(g => g.components.OfType<Collider2D>()).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					Collider2D a = boxes[i], b = boxes[j];
					// This stub reports contacts even when neither object has a Rigidbody2D,
					// unlike Unity, which needs one on at least one object of the pair.
					if (!a.enabled || !b.enabled || !a.gameObject.inScene || !b.gameObject.inScene || !Overlap(a, b)) continue;
					if (a.isTrigger || b.isTrigger) {
						string method = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
						now.Add((a, b));
						Send(a.gameObject, method, b);
						Send(b.gameObject, method, a);
					} else {
						Send(a.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
						Send(b.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			foreach (var (a, b) in touching.Except(now))
				if (a.gameObject.inScene && b.gameObject.inScene) {
					Send(a.gameObject, "OnTriggerExit2D", b);
					Send(b.gameObject, "OnTriggerExit2D", a);
				}
			touching = now;
		}

		static bool Overlap (Collider2D a, Collider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs(p.x + a.offset.x - q.x - b.offset.x) * 2 < a.size.x + b.size.x
				&& Math.Abs(p.y + a.offset.y - q.y - b.offset.y) * 2 < a.size.y + b.size.y;
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
	}
}
