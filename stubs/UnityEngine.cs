// Stand-in for the Unity engine: only the members the game's scripts call, with the behaviour they
// rely on. Engine.Frame runs one frame; the host builds each level through Engine.levels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
		internal Num.Vector3 N => new Num.Vector3 (x, y, z);
		internal static Vector3 From (Num.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
	}

	// Same conventions as Unity: Euler angles in degrees applied z, then x, then y; a * b applies b first.
	public struct Quaternion
	{
		public float x, y, z, w;
		const float Rad = MathF.PI / 180;
		Quaternion (Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		Num.Quaternion N => new Num.Quaternion (x, y, z, w);
		public static Quaternion identity => new Quaternion (Num.Quaternion.Identity);
		public static Quaternion Euler (float x, float y, float z) => new Quaternion (Num.Quaternion.CreateFromYawPitchRoll (y * Rad, x * Rad, z * Rad));
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);
		public static Quaternion Inverse (Quaternion q) => new Quaternion (Num.Quaternion.Inverse (q.N));
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion (Num.Quaternion.Slerp (a.N, b.N, Math.Clamp (t, 0, 1)));
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			return Euler (-MathF.Asin (f.y) / Rad, MathF.Atan2 (f.x, f.z) / Rad, 0);
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.N * b.N);
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.From (Num.Vector3.Transform (v.N, q.N));
		public Vector3 eulerAngles {
			get {
				float ex = MathF.Asin (Math.Clamp (-2 * (y * z - w * x), -1, 1));
				float ey = MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}
		static float Degrees (float radians) => (radians / Rad % 360 + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1);
		public static Color gray => new Color (0.5f, 0.5f, 0.5f);
		public static Color red => new Color (1, 0, 0);
		public static Color yellow => new Color (1, 0.92f, 0.016f);
		/// <summary>
		/// White and gray are printed by name and other colors as bare components, unlike Unity,
		/// whose Color.ToString gives an RGBA form with three decimals.
		/// </summary>
		public override string ToString () => this.Equals (white) ? "white" : this.Equals (gray) ? "gray" : $"({r}, {g}, {b}, {a})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	/// <summary>
	/// Only two keys exist here, while Unity's KeyCode lists every key.
	/// </summary>
	public enum KeyCode { None, Escape }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) {}
	}

	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => o != null;
		public override bool Equals (object o) => o is Object other && this == other;
		public override int GetHashCode () => base.GetHashCode ();

		public static void Destroy (Object obj, float t = 0) => Engine.doomed.Add ((obj, Time.time + t));

		public static Object FindObjectOfType (Type type) => Engine.live.Where (g => g.activeInHierarchy)
			.SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);

		// Copies the object with its children and components; references inside the copied tree
		// point to the copies, as Unity does.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy ((GameObject)original, map);
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof (Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object mapped))
							f.SetValue (c, mapped);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip (1)) {
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour b)
					b.started = false;
				copy.components.Add (clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy (child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform => (Transform)components[0];

		public GameObject (string name)
		{
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Engine.live.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public static GameObject Find (string name) => Engine.live.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		/// <summary>
		/// A message that no script takes is silently ignored, unlike Unity, whose default
		/// SendMessage option logs an error when no receiver is found.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource> ();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		public void SendMessage (string methodName, object value) => gameObject.SendMessage (methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print (object message) => Debug.Log (message);
	}

	// Children keep their place relative to the parent; scale does not carry to them.
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}
		public Transform root => parent == null ? this : parent.root;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler (value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public void Translate (Vector3 v) => position += rotation * v;
		public void Translate (float x, float y, float z) => Translate (new Vector3 (x, y, z));
		public void Rotate (Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler (eulerAngles);
		/// <summary>
		/// Only a direct child's name matches, while Unity's FindChild also follows a path such as
		/// a/b into grandchildren.
		/// </summary>
		public Transform FindChild (string name) => children.FirstOrDefault (c => c.name == name);
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// Axis-aligned: the box ignores rotation.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Component
	{
		/// <summary>
		/// The full motion is applied with no collision, slope or step checks and nothing is
		/// returned, unlike Unity's Move, which stops at colliders and returns CollisionFlags.
		/// </summary>
		public void Move (Vector3 motion) => transform.position += motion;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => Engine.live.Where (g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
		// Plain mapping: screen x and y are world units across the camera; the ray runs along its forward.
		public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position + transform.right * position.x + transform.up * position.y, transform.forward);
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Both calls only log, while Unity plays the source's clip, and PlayClipAtPoint plays
		/// through a temporary audio source.
		/// </summary>
		public void Play () => Debug.Log ("sound: " + name);
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Debug.Log ("sound: " + clip.name + " at " + position);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	// A controller's clip ends, after length seconds of game time, in the state tagged endTag.
	public class RuntimeAnimatorController : Object
	{
		public readonly float length;
		public readonly string endTag;
		public RuntimeAnimatorController (string name, float length = 0, string endTag = null)
		{
			this.name = name;
			this.length = length;
			this.endTag = endTag;
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string tag;
		internal AnimatorStateInfo (string tag) { this.tag = tag; }
		public bool IsTag (string name) => tag != null && tag == name;
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		float since;
		public RuntimeAnimatorController runtimeAnimatorController {
			get => controller;
			set {
				if (controller != value)
					since = Time.time;
				controller = value;
			}
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) =>
			new AnimatorStateInfo (controller != null && Time.time - since >= controller.length - 1e-4f ? controller.endTag : null);
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit) => Raycast (ray.origin, ray.direction, out hit);
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) => Raycast (origin, direction, out _, maxDistance);

		// Nearest enabled box of an active object; a ray that starts inside a box does not hit it.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = default;
			Vector3 d = direction.normalized;
			foreach (BoxCollider box in Engine.live.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<BoxCollider> ())) {
				if (!box.enabled)
					continue;
				Vector3 s = box.transform.localScale;
				Vector3 c = box.transform.position + new Vector3 (box.center.x * s.x, box.center.y * s.y, box.center.z * s.z);
				Vector3 h = new Vector3 (MathF.Abs (box.size.x * s.x), MathF.Abs (box.size.y * s.y), MathF.Abs (box.size.z * s.z)) / 2;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float o = i == 0 ? origin.x - c.x : i == 1 ? origin.y - c.y : origin.z - c.z;
					float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float e = i == 0 ? h.x : i == 1 ? h.y : h.z;
					if (v == 0) {
						if (MathF.Abs (o) > e)
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (-e - o) / v, t2 = (e - o) / v;
					enter = MathF.Max (enter, MathF.Min (t1, t2));
					exit = MathF.Min (exit, MathF.Max (t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= maxDistance && (hit.collider == null || enter < hit.distance))
					hit = new RaycastHit { collider = box, point = origin + d * enter, distance = enter };
			}
			return hit.collider != null;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Time
	{
		// Each frame is this long in real time; the game clock moves by it times timeScale.
		public const float frameLength = 0.02f;
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	// Set by the host for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;
		public static KeyCode keyDown;
		/// <summary>
		/// The button number is ignored, so every button reads the one flag the host sets. Unity
		/// tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => buttonDown;
		public static bool GetMouseButtonUp (int button) => buttonUp;
		public static bool GetKeyDown (KeyCode key) => keyDown == key;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		/// <summary>
		/// Values live in memory for this run only, unlike Unity, which saves them across sessions.
		/// A missing key gives 0 in both.
		/// </summary>
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		internal static string levelToLoad;
		public static void LoadLevel (string name)
		{
			Debug.Log ("LoadLevel " + name);
			levelToLoad = name;
		}
		/// <summary>
		/// The call only logs, while Unity opens the address in the system browser.
		/// </summary>
		public static void OpenURL (string url) => Debug.Log ("OpenURL " + url);
	}

	public static class Debug
	{
		public static readonly List<string> logged = new List<string> ();
		public static Action<string> output = Console.WriteLine;
		public static void Log (object message)
		{
			// A null message throws here, whereas Unity's Debug.Log prints Null.
			logged.Add (message.ToString ());
			output (message.ToString ());
		}
		/// <summary>
		/// These have empty bodies, while Unity draws the lines in the editor's scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 direction, Color color) {}
		public static void DrawLine (Vector3 start, Vector3 end, Color color) {}
	}

	// The host's side of the engine.
	public static class Engine
	{
		internal static readonly List<GameObject> live = new List<GameObject> ();
		internal static readonly List<(Object obj, float when)> doomed = new List<(Object, float)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		// Builds the named level's objects.
		public static Action<string> levels;

		public static IEnumerable<GameObject> objects => live;

		// A prefab is an asset: it is neither updated nor hit, only copied by Instantiate.
		public static GameObject Prefab (GameObject go)
		{
			live.Remove (go);
			foreach (Transform child in go.transform.children)
				Prefab (child.gameObject);
			return go;
		}

		public static void LoadLevel (string name)
		{
			foreach (GameObject go in live)
				go.destroyed = true;
			live.Clear ();
			doomed.Clear ();
			Application.levelToLoad = null;
			Application.loadedLevelName = name;
			levels (name);
		}

		public static void Frame ()
		{
			Time.deltaTime = Time.frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.frameLength;
			List<MonoBehaviour> behaviours = live.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started && Runs (b)).ToList ()) {
				b.started = true;
				Call (b, "Start", null);
			}
			// Only Start, Update and LateUpdate are sent each frame. Unlike Unity, no Awake,
			// OnEnable, FixedUpdate or OnDestroy is ever called by the frame.
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in behaviours)
					if (b.started && Runs (b))
						Call (b, message, null);
			Input.buttonDown = Input.buttonUp = false;
			Input.keyDown = KeyCode.None;
			foreach (var d in doomed.Where (d => d.when <= Time.time).ToList ()) {
				doomed.Remove (d);
				Remove (d.obj);
			}
			if (Application.levelToLoad != null)
				LoadLevel (Application.levelToLoad);
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Frame ();
		}

		static bool Runs (MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Remove (Object obj)
		{
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove (c);
				return;
			}
			var go = (GameObject)obj;
			live.Remove (go);
			go.transform.parent?.children.Remove (go.transform);
			foreach (Transform child in go.transform.children.ToList ())
				Remove (child.gameObject);
		}

		internal static void Call (MonoBehaviour b, string name, object argument)
		{
			if (!methods.TryGetValue ((b.GetType (), name), out MethodInfo m)) {
				for (Type t = b.GetType (); m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == (argument == null ? 0 : 1));
				methods[(b.GetType (), name)] = m;
			}
			m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
		}
	}
}
