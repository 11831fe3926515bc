// Stand-in for the Unity engine, which is not here: only the members the scripts call, doing what
// their jobs need. Host, at the end, is not Unity's API: it does the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Q = System.Numerics.Quaternion;
using N = System.Numerics.Vector3;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		public static implicit operator bool(Object o) => o != null;
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		/// <summary>
		/// Only flips the flag and calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Host.objects.Find(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Host.Step(routine);
	}

	/// <summary>Position and turn relative to the parent; a child's position and directions follow it.</summary>
	public class Transform : Component
	{
		public Transform parent;
		Vector3 local;
		Q turn = Q.Identity;
		Q world => parent == null ? turn : parent.world * turn;

		public Vector3 position
		{
			get => parent == null ? local : parent.position + parent.TransformDirection(local);
			set => local = parent == null ? value : V(N.Transform(W(value - parent.position), Q.Inverse(parent.world)));
		}
		public Vector3 TransformDirection(Vector3 d) => V(N.Transform(W(d), world));
		public void Rotate(Vector3 euler)
		{
			float r = MathF.PI / 180;
			turn *= Q.CreateFromYawPitchRoll(euler.y * r, euler.x * r, euler.z * r);
		}
		public Transform FindChild(string name) => Host.objects.Find(g => g.transform.parent == this && g.name == name)?.transform;
		static N W(Vector3 v) => new N(v.x, v.y, v.z);
		static Vector3 V(N v) => new Vector3(v.X, v.Y, v.Z);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in this dictionary for the life of the process, unlike Unity, which
		/// saves them between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) => Host.next = name;
		/// <summary>
		/// Only sets Host.quit, which Program's loop checks, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit() => Host.quit = true;
	}

	public class Collider : Component { }
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}
	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere collider that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			// Only sphere colliders are tested here, unlike Unity, whose rays hit every collider
			// type.
			var d = direction * (1 / MathF.Sqrt(Vector3.Dot(direction, direction)));
			foreach (var c in Object.FindObjectsOfType<SphereCollider>())
			{
				var o = c.transform.position - origin;
				float along = Vector3.Dot(o, d), off = Vector3.Dot(o, o) - along * along;
				// NaN where the ray passes by, below 0 where it starts inside or behind: no hit.
				float at = along - MathF.Sqrt(c.radius * c.radius - off);
				if (at >= 0 && at <= maxDistance)
				{
					maxDistance = at;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}
	public class AnimationState
	{
		public float speed = 1, time, length;
	}

	/// <summary>No renderer: Play jumps the clip's state to its end in the direction of its speed.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] =>
			states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { length = clip.length };
		public void Play()
		{
			var s = this[clip.name];
			s.time = s.speed < 0 ? 0 : s.length;
		}
	}

	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }
	public class AudioSource : Behaviour
	{
		public bool mute;
		/// <summary>
		/// Plays nothing, unlike Unity.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600, unlike Unity, which gives the window's real size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}
	public enum TextAnchor { UpperLeft }
	public class GUIStyleState
	{
		public Color textColor;
	}
	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
	public static class GUI
	{
		/// <summary>
		/// Draws nothing, unlike Unity.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>
	/// The host's part, in place of Unity's player: scene builders by name, the player loop, keys and
	/// a clean start.
	/// </summary>
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static string next;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Register(string scene, Action build) => scenes[scene] = build;

		/// <summary>Drops the scene's objects and builds the named one.</summary>
		public static void Load(string scene)
		{
			objects.Clear();
			routines.Clear();
			next = null;
			Application.loadedLevelName = scene;
			scenes[scene]();
		}

		/// <summary>Everything back to a first launch: no scene, no prefs, time running.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			PlayerPrefs.ints.Clear();
			pressed.Clear();
			next = null;
			quit = false;
			Time.timeScale = 1;
		}

		/// <summary>The key reads as pressed in the next frame.</summary>
		public static void Press(KeyCode key) => pressed.Add(key);

		/// <summary>One frame: Start, Update, coroutines, OnGUI; a scene asked for loads at its end.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			(keys, pressed) = (pressed, keys);
			var all = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in all.Where(b => !b.started && Live(b)))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in all.Where(b => b.started && Live(b)))
				Call(b, "Update");
			foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
			{
				routines.Remove(r);
				Step(r.routine);
			}
			foreach (var b in all.Where(b => b.started && Live(b)))
				Call(b, "OnGUI");
			keys.Clear();
			if (next != null)
				Load(next);
		}

		/// <summary>Runs a coroutine up to its next yield, and has it wait there on scaled time.</summary>
		internal static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

		static void Call(MonoBehaviour b, string name)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) => Host.next = name;
		/// <summary>
		/// Loads at the end of the frame, like LoadScene, and returns nothing, unlike Unity, which
		/// returns an AsyncOperation and loads over later frames.
		/// </summary>
		public static void LoadSceneAsync(string name) => Host.next = name;
	}
}
