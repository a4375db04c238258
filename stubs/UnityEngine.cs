// Stand-in for the Unity engine (UnityEngine): no rendering and no physics. Objects, components,
// their messages, frames, time, input, prefs and resources work for real; the host (example/)
// runs the frames through Engine. Positions are world positions: a child does not follow its
// parent, and a RectTransform's anchored position is its position in screen pixels, as on an
// overlay canvas.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get => _name; set => _name = value; }

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) => ReferenceEquals (Live (a), Live (b));
		public static bool operator != (Object a, Object b) => !(a == b);
		static Object Live (Object o) => ReferenceEquals (o, null) || o.destroyed ? null : o;
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Unlike Unity, the object goes at once rather than at the end of the frame, no OnDisable
		/// or OnDestroy runs, and passing a component throws, as it is cast to GameObject; Unity
		/// destroys just that component.
		/// </summary>
		public static void Destroy (Object o)
		{
			var go = (GameObject)o;
			if (go == null) {
				return;
			}
			go.transform.SetParent (null);
			foreach (var child in go.transform.children.ToArray ()) {
				Destroy (child.gameObject);
			}
			go.destroyed = true;
			foreach (var c in go.components) {
				c.destroyed = true;
			}
			Engine.objects.Remove (go);
		}

		public static void DontDestroyOnLoad (Object o) => ((GameObject)o).keep = true;

		/// <summary>
		/// Only a GameObject can be copied here, and its components are shallow copies: a copy
		/// shares the original's lists and its references into the prefab still point there,
		/// whereas Unity copies serialized lists and remaps such references to the clone.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			var copy = (original as GameObject).CloneTree (null);
			if (!Engine.loading && copy.activeInHierarchy) {
				Engine.Activate (copy);
			}
			return copy as T;
		}

		// The components of type T on active objects.
		public static T[] FindObjectsOfType<T> () => Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<T> ()).ToArray ();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object", params System.Type[] types)
			: this (name, types.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ())
		{
		}

		GameObject (string name, Transform t)
		{
			this.name = name;
			transform = t;
			Attach (t);
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T ();
			// Like Unity's serializer, fill the empty lists and events that the inspector shows.
			foreach (var f in typeof (T).GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				bool shown = f.IsPublic || f.IsDefined (typeof (SerializeField));
				bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition () == typeof (List<>);
				if (shown && f.GetValue (c) == null && (list || typeof (Events.UnityEventBase).IsAssignableFrom (f.FieldType))) {
					f.SetValue (c, System.Activator.CreateInstance (f.FieldType));
				}
			}
			Attach (c);
			var b = c as MonoBehaviour;
			if (!Engine.loading && activeInHierarchy && b != null) {
				Engine.Wake (b);
			}
			return c;
		}

		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		/// <summary>
		/// Deactivating calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			if (destroyed || activeSelf == value) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy && !Engine.loading) {
				Engine.Activate (this);
			}
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		/// <summary>
		/// Unity's SendMessage passes at most one value and logs an error when no component has the
		/// method; here any number of arguments go, matched by count, and a missing method is
		/// ignored.
		/// </summary>
		public void SendMessage (string methodName, params object[] args)
		{
			foreach (var b in GetComponents<MonoBehaviour> ()) {
				Engine.Call (b, methodName, args);
			}
		}

		internal GameObject CloneTree (Transform parent)
		{
			var copy = new GameObject (name + "(Clone)", (Transform)transform.Copy ());
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.SetParent (parent);
			foreach (var c in components.Where (c => c != transform)) {
				copy.Attach (c.Copy ());
			}
			foreach (var child in transform.children.ToArray ()) {
				child.gameObject.CloneTree (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal virtual Component Copy ()
		{
			var copy = (Component)MemberwiseClone ();
			var b = copy as MonoBehaviour;
			if (b != null) {
				b.awoken = b.started = false;
			}
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled {
			get => _enabled;
			// Disabling calls no OnDisable here, unlike Unity.
			set {
				bool was = isActiveAndEnabled;
				_enabled = value;
				var b = this as MonoBehaviour;
				if (!was && isActiveAndEnabled && b != null && b.awoken) {
					Engine.Call (b, "OnEnable");
				}
			}
		}

		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) => Engine.invokes.Add (new Engine.Timer { owner = this, method = methodName, left = time });
		public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll (t => ReferenceEquals (t.owner, this) && t.method == methodName);

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			Engine.Advance (c);
			return c;
		}

		public Coroutine StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)Engine.Call (this, methodName));
		public static void print (object message) => Debug.Log (message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;
		internal int frame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	// The host's side of the engine: frames, scene activation and the app's pause.
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float left;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Timer> invokes = new List<Timer> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<System.Func<bool>> tickers = new List<System.Func<bool>> ();
		static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo> ();
		internal static bool loading;
		static int frame;

		// One frame of step seconds: a pending scene load, Start, Update, Invoke, coroutines, tweens.
		public static void Frame (float step)
		{
			SceneManagement.SceneManager.LoadPending ();
			frame++;
			Time.deltaTime = step * Time.timeScale;
			foreach (var b in Behaviours ().Where (b => !b.started)) {
				if (b.isActiveAndEnabled && !b.destroyed) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (var b in Behaviours ().Where (b => b.started)) {
				if (b.isActiveAndEnabled && !b.destroyed) {
					Call (b, "Update");
				}
			}
			foreach (var t in invokes.ToArray ()) {
				t.left -= Time.deltaTime;
				if (t.left <= 0 && invokes.Remove (t) && t.owner != null) {
					Call (t.owner, t.method);
				}
			}
			foreach (var c in coroutines.ToArray ()) {
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) {
					coroutines.Remove (c);
				} else if (c.frame != frame && (c.wait -= Time.deltaTime) <= 0) {
					Advance (c);
				}
			}
			foreach (var t in tickers.ToArray ()) {
				if (!t ()) {
					tickers.Remove (t);
				}
			}
			Input.EndFrame ();
		}

		public static void ApplicationPause (bool pause)
		{
			foreach (var b in Behaviours ().Where (b => b.isActiveAndEnabled)) {
				Call (b, "OnApplicationPause", pause);
			}
		}

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();

		internal static void Advance (Coroutine c)
		{
			// Any yielded value but WaitForSeconds, a nested coroutine included, waits one frame,
			// whereas Unity waits for a nested coroutine to finish.
			if (c.routine.MoveNext ()) {
				var w = c.routine.Current as WaitForSeconds;
				c.wait = w != null ? w.seconds : 0;
				c.frame = frame;
			} else {
				coroutines.Remove (c);
			}
		}

		// Awake and OnEnable for an object that has become active, and for its active children.
		internal static void Activate (GameObject go)
		{
			foreach (var b in go.GetComponents<MonoBehaviour> ()) {
				if (go.activeInHierarchy) {
					Wake (b);
				}
			}
			foreach (var child in go.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					Activate (child.gameObject);
				}
			}
		}

		internal static void Wake (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.isActiveAndEnabled) {
				Call (b, "OnEnable");
			}
		}

		// Sends a message by name, private methods too; an exception is printed, as Unity logs it.
		internal static object Call (MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType (), name, args.Length);
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				m = methods [key] = b.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args.Length);
			}
			try {
				return m == null ? null : m.Invoke (b, args);
			} catch (TargetInvocationException e) {
				System.Console.WriteLine (e.InnerException);
				return null;
			}
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform _parent;
		public Vector3 position;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => _parent; set => SetParent (value); }
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];

		public void SetParent (Transform p)
		{
			if (!ReferenceEquals (_parent, null)) {
				_parent.children.Remove (this);
			}
			_parent = p;
			if (!ReferenceEquals (p, null)) {
				p.children.Add (this);
			}
		}

		internal override Component Copy ()
		{
			var t = (Transform)base.Copy ();
			t.children = new List<Transform> ();
			t._parent = null;
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition { get => position; set => position = new Vector3 (value.x, value.y, position.z); }
		public Vector3 anchoredPosition3D { get => position; set => position = value; }
		public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
	}

	public struct Rect
	{
		public float width, height;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) => (this.x, this.y) = (x, y);
		public static Vector2 zero => new Vector2 (0, 0);
		public static Vector2 up => new Vector2 (0, 1);
		public static Vector2 down => new Vector2 (0, -1);
		public static Vector2 left => new Vector2 (-1, 0);
		public static Vector2 right => new Vector2 (1, 0);
		public float magnitude => (float)System.Math.Sqrt (x * x + y * y);
		public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public void Normalize () => this = normalized;
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) => a + (b - a) * System.Math.Clamp (t, 0, 1);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode { None, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public struct Touch
	{
		public Vector2 position;
	}

	// Keys and touches are set by the host; a key's down and up last one frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static Touch[] touches = new Touch[0];

		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetKeyUp (KeyCode key) => up.Contains (key);
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];
		public static void Press (KeyCode key) { held.Add (key); down.Add (key); }
		public static void Release (KeyCode key) { held.Remove (key); up.Add (key); }
		public static void SetTouches (params Vector2[] points) => touches = points.Select (p => new Touch { position = p }).ToArray ();

		internal static void EndFrame ()
		{
			down.Clear ();
			up.Clear ();
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random ();

		public static int Range (int min, int max) => min < max ? rng.Next (min, max) : min;
	}

	public static class Debug
	{
		public static void Log (object message) => System.Console.WriteLine (message);
		public static void LogWarning (object message) => System.Console.WriteLine (message);
	}

	public static class Application
	{
		// Set by Quit: the host ends its loop.
		public static bool HasQuit;

		public static void OpenURL (string url) => Debug.Log ("Open URL: " + url);
		public static void LoadLevel (string name) => SceneManagement.SceneManager.LoadScene (name);

		public static void Quit ()
		{
			Debug.Log ("Quit");
			HasQuit = true;
		}
	}

	// Kept in PlayerPrefs.txt in the program's folder.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine (System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, string> prefs = File.Exists (file) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (file)) : new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) => int.TryParse (GetString (key), out int value) ? value : defaultValue;
		public static string GetString (string key, string defaultValue = "") => prefs.TryGetValue (key, out string value) ? value : defaultValue;
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());

		/// <summary>
		/// Every set writes the whole file at once; Unity writes prefs on quit or on
		/// PlayerPrefs.Save.
		/// </summary>
		public static void SetString (string key, string value)
		{
			prefs [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
			Save ();
		}

		static void Save () => File.WriteAllText (file, JsonSerializer.Serialize (prefs));
	}

	// Resources/<path>.json in the program's folder, as a TextAsset.
	public static class Resources
	{
		/// <summary>
		/// Only JSON files load, as TextAssets; Unity loads any asset type from Resources.
		/// </summary>
		public static Object Load (string path)
		{
			string f = Path.Combine (System.AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists (f) ? new TextAsset (File.ReadAllText (f)) { name = path } : null;
		}
	}

	public class TextAsset : Object
	{
		public readonly string text;

		public TextAsset (string text) => this.text = text;
	}

	// A named blank placeholder for the art.
	public class Sprite : Object
	{
		public Sprite (string name) => this.name = name;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// The first active Camera, whatever its tag; Unity's needs the MainCamera tag.
		/// </summary>
		public static Camera main => FindObjectsOfType<Camera> ().FirstOrDefault ();
	}

	// Always an overlay canvas in screen pixels: worldCamera stays null.
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class AudioSource : Behaviour
	{
		public void Play () => Debug.Log ("Sound: " + name);
	}

	// For an overlay canvas: a rect is sizeDelta wide round its position, in screen pixels.
	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint (RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 d = screenPoint - (Vector2)rect.position;
			return System.Math.Abs (d.x) <= rect.sizeDelta.x / 2 && System.Math.Abs (d.y) <= rect.sizeDelta.y / 2;
		}

		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}

	public class SerializeField : System.Attribute { }

	public class RequireComponent (System.Type type) : System.Attribute { }
	public class AddComponentMenu (string menuName) : System.Attribute { }
}
