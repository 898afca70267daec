// Stand-in for the Unity engine (UnityEngine), not the engine itself: only the members that the
// scripts call, and the few host-side ones the example needs to play the engine's part (step a
// frame, start a new scene, register Resources, set the input). No physics, rendering or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// a GameObject is copied into the scene with copies of its components' public fields
		public static Object Instantiate(Object original)
		{
			// Only public fields are copied, with no child objects; Unity's Instantiate also
			// copies serialized private fields and the whole hierarchy.
			if (!(original is GameObject prefab))
			{
				return (Object) original.MemberwiseClone();
			}
			GameObject copy = new GameObject(prefab.name) { tag = prefab.tag };
			foreach (Component c in prefab.components)
			{
				Component made = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
				foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					field.SetValue(made, field.GetValue(c));
				}
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Takes effect at once; Unity's Destroy waits until the end of the current frame.
			obj.destroyed = true;
			if (obj is GameObject g)
			{
				Engine.scene.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		// host side: the components T of the active objects in the scene
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			// Only the first T of each object; Unity returns every one.
			return Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
		}

		// as the engine's: a destroyed object equals null
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		// host side: a child is active only while its parent is
		public Transform parent;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive(bool value) { activeSelf = value; }
		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T) GetComponent(typeof(T)); }
		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message no component handles is dropped silently; Unity by default logs an error.
			foreach (Component c in components.ToArray())
			{
				(c as MonoBehaviour)?.Send(methodName, value);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

		// the engine finds its messages by name, private or not
		internal void Send(string message, object value)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	// host side: the scene, its frames and coroutines; no script calls it
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		/// <summary>
		/// Routines keep running after their object is destroyed or deactivated; Unity stops them.
		/// </summary>
		static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

		// runs a coroutine to its next yield
		internal static void Resume(IEnumerator routine)
		{
			routines.Remove(routine);
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines[routine] = wait == null ? 0 : wait.seconds;
			}
		}

		// one frame: Start where not started yet, then Update, then the coroutines;
		// what is made during the frame starts in the next one
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			GameObject[] frame = scene.ToArray();
			IEnumerator[] waiting = routines.Keys.ToArray();
			StartAll(frame);
			foreach (MonoBehaviour b in Behaviours(frame))
			{
				if (b.started)
				{
					b.Send("Update", null);
				}
			}
			foreach (IEnumerator routine in waiting)
			{
				if ((routines[routine] -= deltaTime) <= 0)
				{
					Resume(routine);
				}
			}
			// what was shown during the frame starts before its end
			StartAll(frame);
			Input.Set(false, 0, KeyCode.None);
		}

		static void StartAll(GameObject[] frame)
		{
			foreach (MonoBehaviour b in Behaviours(frame))
			{
				if (!b.started)
				{
					b.started = true;
					b.Send("Start", null);
				}
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] frame)
		{
			foreach (GameObject g in frame)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (g != null && g.activeInHierarchy && c is MonoBehaviour b)
					{
						yield return b;
					}
				}
			}
		}

		// start over with an empty scene, destroying the old one
		public static void NewScene()
		{
			scene.ToList().ForEach(Object.Destroy);
			routines.Clear();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		// set by the host
		public static int width;
	}

	public enum KeyCode { None, Mouse0 }

	public static class Input
	{
		static KeyCode keyDown;

		public static bool anyKey { get; private set; }
		public static int touchCount { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }

		// host side: the input of the next frame only
		public static void Set(bool anyKey, int touchCount, KeyCode keyDown)
		{
			Input.anyKey = anyKey;
			Input.touchCount = touchCount;
			Input.keyDown = keyDown;
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) { return assets.GetValueOrDefault(path); }

		// host side: a GameObject added here is a prefab, out of the scene
		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject prefab)
			{
				Engine.scene.Remove(prefab);
			}
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// kept in memory for the run
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Texture2D : Object
	{
		public int width;
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Animator : Component
	{
		public bool enabled = true;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
	}

	// no physics: forces add up for the host to read
	public class Rigidbody : Component
	{
		public Vector3 force;

		public void AddForce(Vector3 f) { force = new Vector3(force.x + f.x, force.y + f.y, force.z + f.z); }
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioClip : Object
	{
	}

	// no sound: a clip heard is printed by name
	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayClipAtPoint(clip, transform.position); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound: " + clip.name); }
	}

	public class Camera : Component
	{
		/// <summary>
		/// Any camera counts here; Unity's Camera.main takes only one tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); } }
	}
}
