// Stand-in for the Unity engine (UnityEngine, Unity 5 API), which can't run here: objects, components, frames and
// their messages, with only what the scripts, the scenes' start, the example and the tests call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The stand-in's own entry: the scene builders, the loaded scene's objects and the frames the host runs
	public static class Engine {

		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static bool building;
		internal static string pendingLevel;
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> behaviours = Start();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started && behaviour.isLive) {
					Call(behaviour, "Update");
				}
			}
			foreach (Routine routine in routines.ToList()) {
				if (routine.owner.gone) {
					routines.Remove(routine);
				} else if (Time.time >= routine.at - 0.0001f && routine.owner.isLive) {
					Run(routine);
				}
			}
			Triggers();
			if (pendingLevel != null) {
				Load();
			}
		}

		static void Load() {
			foreach (GameObject o in objects) {
				o.components.ForEach(c => c.gone = true);
			}
			objects.Clear();
			routines.Clear();
			touching.Clear();
			Application.loadedLevelName = pendingLevel;
			pendingLevel = null;
			building = true;
			scenes[Application.loadedLevelName]();
			building = false;
			Wake(objects.SelectMany(o => o.components));
			Start();
		}

		static List<MonoBehaviour> Start() {
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && behaviour.isLive) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			return behaviours;
		}

		// OnTriggerEnter2D to both objects when two active boxes begin to overlap
		static void Triggers() {
			// Overlap is tested on transform.position and size alone, with no offset, scale or
			// Rigidbody2D; Unity also needs a Rigidbody2D on one side and a trigger collider, and
			// sends OnTriggerExit2D, which this stub never does.
			List<BoxCollider2D> boxes = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector3 distance = a.transform.position - b.transform.position;
					if (Math.Abs(distance.x) * 2 < a.size.x + b.size.x && Math.Abs(distance.y) * 2 < a.size.y + b.size.y) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							a.gameObject.SendMessage("OnTriggerEnter2D", b);
							b.gameObject.SendMessage("OnTriggerEnter2D", a);
						}
					}
				}
			}
			touching = now;
		}

		internal static void Wake(IEnumerable<Component> components) {
			foreach (Component component in components.ToList()) {
				if (!component.awoken && component.gameObject.activeInHierarchy) {
					component.awoken = true;
					Call(component, "Awake");
				}
			}
		}

		internal static void Run(Routine routine) {
			if (routine.steps.MoveNext()) {
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.at = Time.time + (wait == null ? 0 : wait.seconds);
				if (!routines.Contains(routine)) {
					routines.Add(routine);
				}
			} else {
				routines.Remove(routine);
			}
		}

		internal static void Call(object target, string method, object argument = null) {
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) {
				info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { argument }, null);
			}
		}
	}

	internal class Routine {
		public MonoBehaviour owner;
		public IEnumerator steps;
		public float at;
	}

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = Clone((GameObject)original, null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			Engine.Wake(clone.Tree().SelectMany(o => o.components));
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.position = original.transform.position;
			copy.transform.SetParent(parent);
			foreach (Component component in original.components.Where(c => !(c is Transform))) {
				copy.Attach((Component)component.Copy());
			}
			foreach (Transform child in original.transform.children) {
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Removal happens at once; Unity destroys at the end of the frame, so there the object
		/// still exists for the rest of the current Update.
		/// </summary>
		public static void Destroy(Object obj) {
			Component component = obj as Component;
			if (component != null) {
				component.gone = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject target = (GameObject)obj;
			foreach (GameObject o in target.Tree().ToList()) {
				o.components.ForEach(c => c.gone = true);
				Engine.objects.Remove(o);
			}
			target.transform.SetParent(null);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes: components that never woke get no Awake here, while Unity runs
		/// Awake when an object first becomes active.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			if (!Engine.building) {
				Engine.Wake(new[] { component });
			}
			return component;
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			component.awoken = component.started = component.gone = false;
			components.Add(component);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// A missing method is skipped silently; Unity by default logs an error when no component
		/// receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				Engine.Call(behaviour, methodName, value);
			}
		}

		internal IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started, gone;

		public Transform transform { get { return gameObject.transform; } }
		internal bool isLive { get { return !gone && gameObject.activeInHierarchy; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal object Copy() {
			return MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component {

		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(new Routine { owner = this, steps = routine });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.routines.Add(new Routine { owner = this, steps = Repeat(methodName, repeatRate), at = Time.time + time });
		}

		IEnumerator Repeat(string methodName, float repeatRate) {
			while (true) {
				Engine.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A single field with no hierarchy: a child does not move with its parent, unlike Unity,
		/// where position is in world space.
		/// </summary>
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Transform parent { get { return _parent; } set { SetParent(value); } }

		public void SetParent(Transform parent, bool worldPositionStays = true) {
			if (_parent != null) {
				_parent.children.Remove(this);
			}
			_parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
		}

		public Transform Find(string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		/// <summary>
		/// Adds the position only; Unity also applies rotation and scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) {
			return position + point;
		}
	}

	public class RectTransform : Component {
		public Rect rect;
	}

	public class Animator : Component {
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}

		public bool GetBool(string name) {
			return parameters.ContainsKey(name) && (bool)parameters[name];
		}

		public void SetInteger(string name, int value) {
			parameters[name] = value;
		}

		public int GetInteger(string name) {
			return parameters.ContainsKey(name) ? (int)parameters[name] : 0;
		}

		// a trigger moves the animator to the state of the same name
		public void SetTrigger(string name) {
			parameters[name] = true;
			state = name;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { name = state };
		}
	}

	public struct AnimatorStateInfo {
		internal string name;

		public bool IsName(string name) {
			return this.name == name;
		}
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class Camera : Component {
		public float orthographicSize = 5;
	}

	public class Collider2D : Component {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public class TextAsset : Object {
		public string text;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }

		public static implicit operator Color32(Color c) {
			return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		}

		static byte Byte(float value) {
			return (byte)Math.Round(Math.Clamp(value, 0, 1) * 255);
		}

		/// <summary>
		/// A hex string such as #FFFFFFFF, where Unity prints RGBA(1.000, 1.000, 1.000, 1.000).
		/// </summary>
		public override string ToString() {
			return ((Color32)this).ToString();
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		public override string ToString() {
			return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", r, g, b, a);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator /(Vector2 v, float d) {
			return new Vector2(v.x / d, v.y / d);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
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

		public static Vector3 operator *(Vector3 v, float d) {
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}

		/// <summary>
		/// Prints x and y with two decimals and drops z; Unity prints all three with one decimal.
		/// </summary>
		public override string ToString() {
			return string.Format("({0:0.00}, {1:0.00})", x, y);
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect {
		public float width;
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static bool isPlaying = true;

		// the scene loads at the end of the frame
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Time {
		public static float deltaTime, time;
	}

	// the window; the host sets its size
	public static class Screen {
		/// <summary>
		/// Settable here; in Unity, width and height are read-only.
		/// </summary>
		public static int width = 640, height = 960;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}

		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	// the editor's scene view: lines are printed
	public static class Gizmos {
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) {
			Console.WriteLine("Gizmo " + color + " " + from + " - " + to);
		}
	}

	// kept in a plain file in the working directory, so that a restart keeps them
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> _prefs;

		static Dictionary<string, string> prefs {
			get {
				if (_prefs == null) {
					_prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return _prefs;
			}
		}

		public static string GetString(string key, string defaultValue = "") {
			return prefs.ContainsKey(key) ? prefs[key] : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return prefs.ContainsKey(key) ? int.Parse(prefs[key]) : defaultValue;
		}

		public static bool HasKey(string key) {
			return prefs.ContainsKey(key);
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
			// The whole file is rewritten on every set; Unity writes to disk on quit or
			// PlayerPrefs.Save.
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}

		public static void DeleteAll() {
			_prefs = new Dictionary<string, string>();
			File.Delete(file);
		}
	}

	// the files of Resources/ beside the program
	public static class Resources {
		public static Object Load(string path) {
			// Every file comes back as a TextAsset; Unity gives images, prefabs and other assets
			// their own types.
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}
}
