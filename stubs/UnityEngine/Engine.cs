// Stand-in for the Unity engine, not Unity itself: only the members the game's scripts call, keeping the
// engine rules they rely on, plus a tiny host side (Host, Input.Set, PlayerPrefs.path) for the example.
// Sound and animation are printed lines in place of speakers and screen.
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
		public string name;
		internal bool destroyed;
		internal virtual bool Gone => destroyed;

		public static implicit operator bool (Object o) => o != null && !o.Gone;

		public static T FindObjectOfType<T> () where T : Object => (T)FindObjectOfType (typeof (T));

		public static Object FindObjectOfType (Type type)
		{// Active objects only, in creation order
			return Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
		}

		public static void DontDestroyOnLoad (GameObject target) => target.kept = true;

		public static void DestroyImmediate (GameObject target) => Host.Destroy (target);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value)
		{// A component gets Awake when its object is first active
			activeSelf = value;
			if (value && !Host.building)
				Host.AwakeAll ();
		}

		public static GameObject Find (string name) => Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Gone => gameObject.destroyed;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, -1);

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Call { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName) => Host.invokes.RemoveAll (c => c.owner == this && c.method == methodName);

		public void StartCoroutine (IEnumerator routine) => Host.Resume (new Host.Call { owner = this, routine = routine });

		internal object Send (string message)
		{
			return GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, eulerAngles;

		public Transform parent {
			get => parentTransform;
			// Reparenting keeps localPosition here, so the world position changes; Unity's parent
			// setter keeps the world position instead.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			// The world position is only the sum of the parents' offsets; their rotation and scale
			// are ignored, unlike in Unity.
			get => (parent == null ? Vector3.zero : parent.position) + localPosition;
			set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
		}

		public Transform GetChild (int index) => children [index];

		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();

		/// <summary>
		/// Adds to the stored angles, which can go negative or past 360; Unity composes a rotation
		/// and reads eulerAngles back between 0 and 360.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3 (xAngle, yAngle, zAngle);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 ();
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{// Never overshoots: within reach it lands on the target
			float distance = (target - current).magnitude;
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Color
	{
		/// <summary>
		/// Carries no channels at all; Unity's black is opaque, with alpha 1.
		/// </summary>
		public static Color black => new Color ();
	}

	public static class Time
	{// Scaled time: timeScale 0 stops it
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random
	{
		private static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Mathf
	{
		public static float Floor (float f) => MathF.Floor (f);

		public static float Abs (float f) => MathF.Abs (f);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		private static KeyCode? key;
		private static bool down, up;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown (KeyCode k) => key == k;

		public static bool GetMouseButtonDown (int button) => button == 0 && down;

		public static bool GetMouseButtonUp (int button) => button == 0 && up;

		public static void Set (KeyCode? pressed, bool mouseDown, bool mouseUp, Vector3 position)
		{// Host side: the input of the next frame
			key = pressed;
			down = mouseDown;
			up = mouseUp;
			mousePosition = position;
		}
	}

	public static class PlayerPrefs
	{// Ints and strings in one file, a line a key: name, i or s, value
		private static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		private static string file;

		public static string path {// Host side: setting it reads the file
			get => file;
			set {
				file = value;
				prefs = !File.Exists (value) ? new Dictionary<string, object> () : File.ReadAllLines (value).Select (l => l.Split ('\t', 3))
					.ToDictionary (p => p [0], p => p [1] == "i" ? int.Parse (p [2]) : (object)p [2]);
			}
		}

		public static bool HasKey (string key) => prefs.ContainsKey (key);

		public static int GetInt (string key) => prefs.TryGetValue (key, out object value) && value is int i ? i : 0;

		public static string GetString (string key) => prefs.TryGetValue (key, out object value) && value is string s ? s : "";

		public static void SetInt (string key, int value) => prefs [key] = value;

		public static void SetString (string key, string value) => prefs [key] = value;

		/// <summary>
		/// Only Save writes the file; Unity also saves prefs when the application quits.
		/// </summary>
		public static void Save () => File.WriteAllLines (file, prefs.Select (p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		internal string scene;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress sits at 0.9 from the start here; in Unity it climbs towards 0.9 while the scene
		/// loads.
		/// </summary>
		public float progress => isDone ? 1f : 0.9f;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play () => Console.WriteLine ("Play " + clip.name);

		public void PlayOneShot (AudioClip oneShot) => Console.WriteLine ("PlayOneShot " + oneShot.name);

		public void Pause () => Console.WriteLine ("Pause " + clip.name);

		public void UnPause () => Console.WriteLine ("UnPause " + clip.name);
	}

	public class Animation : Component
	{
		public void Play () => Console.WriteLine ("Animation " + gameObject.name);
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field here; Unity's material getter gives the renderer its own copy of the
		/// material.
		/// </summary>
		public Material material;
	}

	public class Sprite : Object
	{
	}

	public static class Host
	{// Host side: plays the engine's part for the example
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Call> invokes = new List<Call> (), routines = new List<Call> ();
		internal static (string name, Action build)[] scenes;
		internal static SceneManagement.Scene activeScene;
		internal static AsyncOperation pending;
		internal static bool building;
		private static int frame;

		public static IEnumerable<GameObject> Objects => objects.Where (o => o.activeInHierarchy).ToList ();

		public static void Start (string prefsPath, params (string name, Action build)[] buildScenes)
		{// A fresh launch: scenes in build order, the prefs file, then scene 0
			foreach (GameObject o in objects.ToList ())
				Destroy (o);
			Time.time = 0;
			Time.timeScale = 1;
			pending = null;
			scenes = buildScenes;
			PlayerPrefs.path = prefsPath;
			Load (scenes [0].name);
		}

		public static void Frame (float step)
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			if (pending != null && pending.allowSceneActivation) {
				AsyncOperation operation = pending;
				pending = null;
				Load (operation.scene);
				operation.isDone = true;
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started && b && b.gameObject.activeInHierarchy)) {
				b.started = true;
				if (b.Send ("Start") is IEnumerator routine)
					b.StartCoroutine (routine);
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.started))
				if (b && b.gameObject.activeInHierarchy)
					b.Send ("Update");
			foreach (Call call in invokes.ToList ())
				if (call.owner.Gone)
					invokes.Remove (call);
				else if (call.due <= Time.time && invokes.Contains (call)) {
					if (call.repeat < 0)
						invokes.Remove (call);
					else
						call.due += call.repeat;
					call.owner.Send (call.method);
				}
			foreach (Call call in routines.ToList ())
				if (!call.owner)
					routines.Remove (call);
				else if (call.frame < frame && call.due <= Time.time) {
					routines.Remove (call);
					Resume (call);
				}
			Input.Set (null, false, false, Input.mousePosition);
		}

		internal static void Resume (Call call)
		{// Runs to the next yield: null waits a frame, WaitForSeconds scaled seconds
			if (!call.routine.MoveNext ())
				return;
			call.frame = frame;
			call.due = Time.time + ((call.routine.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add (call);
		}

		private static List<MonoBehaviour> Behaviours ()
		{
			return Objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.awoken).ToList ();
		}

		internal static void AwakeAll ()
		{
			foreach (MonoBehaviour b in Objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ())
				if (!b.awoken && b) {
					b.awoken = true;
					b.Send ("Awake");
				}
		}

		internal static void Destroy (GameObject target)
		{
			if (target.destroyed)
				return;
			target.destroyed = true;
			objects.Remove (target);
			foreach (Transform child in target.transform)
				Destroy (child.gameObject);
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().Where (b => b.awoken))
				b.Send ("OnDestroy");
		}

		internal static void Load (string name)
		{// Keeps DontDestroyOnLoad objects, builds the scene, then Awake; sources with a clip play on awake
			foreach (GameObject o in objects.Where (o => !o.kept && o.transform.parent == null).ToList ())
				Destroy (o);
			int built = objects.Count;
			int index = Array.FindIndex (scenes, s => s.name == name);
			activeScene = new SceneManagement.Scene { name = name, buildIndex = index };
			building = true;
			scenes [index].build ();
			building = false;
			AwakeAll ();
			foreach (AudioSource source in objects.Skip (built).Where (o => o.activeInHierarchy).Select (o => o.GetComponent<AudioSource> ()).ToList ())
				if (source != null && source.clip != null)
					source.Play ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		/// <summary>
		/// Any value is kept as set; Unity clamps Slider.value between minValue and maxValue.
		/// </summary>
		public float value;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{// Loads take effect on a later frame
		public static Scene GetActiveScene () => Host.activeScene;

		public static void LoadScene (string sceneName) => LoadSceneAsync (sceneName);

		public static AsyncOperation LoadSceneAsync (string sceneName) => Host.pending = new AsyncOperation { scene = sceneName };
	}
}
