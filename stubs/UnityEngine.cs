// Stand-in for the Unity engine (Unity 4 API), a host program that can't run here: only the members
// the game's scripts call, plus Engine, the host's part (scenes, frames, key presses). No physics and
// no rendering: the host sets wheel speeds and delivers triggers itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Destroys at once, unlike Unity, which destroys at the end of the current frame; later
		/// code in the same frame already sees the object as gone.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o)
				return;
			o.destroyed = true;
			GameObject go = o as GameObject;
			if (go == null) {
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			go.transform.parent = null;
			Engine.objects.Remove(go);
		}

		/// <summary>A copy of the object and its components (not its children), named with "(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				copy.Attach((Component)c.MemberwiseClone());
			copy.transform.position = position;
			return copy;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			if (o)
				((o as GameObject) ?? ((Component)o).gameObject).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept;
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();

		/// <summary>Every object made lives in the current scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag. Unity would also call OnEnable or OnDisable on the behaviours, and
		/// this stub calls neither.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			c.destroyed = false;
			if (c is MonoBehaviour)
				((MonoBehaviour)c).started = false;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>Calls the method, whatever its access, on each behaviour of the object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	/// <summary>Holds local values; a world value is simply the parent's plus the local one.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

		/// <summary>Setting it keeps the local values.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>
		/// The parent's rotation and scale are ignored, unlike Unity: a child at local (1,0,0)
		/// under a parent at (5,0,0) is at (6,0,0) however the parent is turned or scaled.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles
		{
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate(Vector3 eulerAngles) { localEulerAngles += eulerAngles; }
	}

	/// <summary>The host's part: the scenes it can build, frames, key presses.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<Routine> routines = new List<Routine>();
		static float clock;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
		}

		/// <summary>An empty scene and empty PlayerPrefs, no scenes registered, settings as at start.</summary>
		public static void Reset()
		{
			objects.Clear();
			scenes.Clear();
			keys.Clear();
			routines.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Time.deltaTime = Time.timeSinceLevelLoad = clock = 0;
			Application.platform = RuntimePlatform.Android;
			Application.internetReachability = NetworkReachability.NotReachable;
			Application.loadedLevel = -1;
			Application.loadedLevelName = null;
			Screen.width = 960;
			Screen.height = 640;
		}

		/// <summary>What LoadLevel builds for the scene; the order of registering gives the level index.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
		public static void Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>Holds the key down for the next frame.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }

		/// <summary>One frame of the given length (1/64 s, so game time adds up exactly): Start, Update, then due coroutines.</summary>
		public static void Step(float seconds = 1f / 64)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b))
					Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (!Live(r.owner) || (r.wake <= clock && !Advance(r)))
					routines.Remove(r);
			keys.Clear();
		}

		/// <summary>Frames of the given length for that many seconds of real time.</summary>
		public static void Run(float seconds, float step = 1f / 64)
		{
			for (int frames = (int)Math.Round(seconds / step); frames > 0; frames--)
				Step(step);
		}

		static bool Live(MonoBehaviour b) { return b && b.gameObject.activeInHierarchy; }

		internal static bool Call(MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r))
				routines.Add(r);
		}

		static bool Advance(Routine r)
		{
			if (!r.body.MoveNext())
				return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = clock + (wait == null ? 0 : wait.seconds);
			return true;
		}

		/// <summary>
		/// Unlike Unity, an unregistered name still destroys every object that is not kept, then
		/// builds nothing, with loadedLevel set to -1.
		/// </summary>
		internal static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept)
					Object.Destroy(go);
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevel = scenes.FindIndex(s => s.Key == name);
			Application.loadedLevelName = name;
			Console.WriteLine("Application.LoadLevel(" + name + ")");
			if (Application.loadedLevel >= 0)
				scenes[Application.loadedLevel].Value();
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability;
		public static int targetFrameRate, loadedLevel = -1;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.Load(name); }
		public static void LoadLevel(int index) { Engine.Load(Engine.scenes[index].Key); }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL(" + url + ")"); }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, timeSinceLevelLoad;
	}

	public static class Mathf
	{
		public static float Max(float a, float b) { return a > b ? a : b; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
		/// <summary>
		/// True in the same frame as GetKeyDown for a pressed key, unlike Unity, where key-up comes
		/// only on the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		/// <summary>
		/// Writes nothing to disk, unlike Unity, so values last only as long as the process or
		/// until Engine.Reset.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		/// <summary>A sprite named after the file when Resources/ beside the program holds it.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Ignores the requested type and always returns a Sprite if the PNG exists, unlike
			// Unity, which loads assets of the given type from the project's Resources folders.
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Sprite { name = path } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0), down = new Vector3(0, -1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public class Sprite : Object { }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Component { }
	public class BoxCollider : Collider { }

	/// <summary>No physics: the host sets rpm.</summary>
	public class WheelCollider : Collider { public float rpm; }

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	/// <summary>Prints the Java call it would make; only Android has a Java VM.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string javaName;

		public AndroidJavaObject(string javaName)
		{
			if (Application.platform != RuntimePlatform.Android)
				throw new Exception("JNI: no Java VM on " + Application.platform);
			this.javaName = javaName;
		}

		public void Dispose() { }

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Java " + javaName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T CallStatic<T>(string methodName)
		{
			Call(methodName);
			return (T)(object)new AndroidJavaObject(javaName + "." + methodName + "()");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { Escape }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour { public Sprite sprite; }
	public class Text : MonoBehaviour { public string text; }

	public class Button : MonoBehaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image { get { return GetComponent<Image>(); } }

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }
			public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
		}
	}
}
