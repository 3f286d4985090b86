// A stand-in for the Unity engine: objects, components, scenes, frames, input and saved values,
// plainly, for the game's scripts. The host fills Application.scenes and runs Application.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a is { destroyed: false } ? a : null, b is { destroyed: false } ? b : null);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove(c);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Scene.Live<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Scene.objects.Add(this);
			AddComponent<Transform>();
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			if (c is Transform t)
			{
				// A RectTransform takes the place of the plain Transform.
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			if (!Scene.building)
				Scene.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// The object and its descendants, depth first in child order.
		public T[] GetComponentsInChildren<T>()
		{
			return transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// The first part runs here; the rest goes on a step each frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Scene.coroutines.Add((this, routine));
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.World)
				rotation = turn * rotation;
			else
				localRotation = localRotation * turn;
		}

		public void SetAsLastSibling()
		{
			// Taken out of the parent's children and put back at the end.
			parent = parentTransform;
		}

		internal IEnumerable<Transform> Tree()
		{
			return children.SelectMany(c => c.Tree()).Prepend(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin;
		public Vector2 anchorMax = new Vector2(1, 1);
		public Vector2 sizeDelta;

		// The parent's size times the anchors' span, plus sizeDelta; a root's is its sizeDelta.
		public Rect rect
		{
			get
			{
				RectTransform p = parent as RectTransform;
				if (p == null)
					return new Rect { width = sizeDelta.x, height = sizeDelta.y };
				Rect r = p.rect;
				return new Rect { width = r.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, height = r.height * (anchorMax.y - anchorMin.y) + sizeDelta.y };
			}
		}
	}

	public struct Rect
	{
		public float width;
		public float height;
	}

	public enum Space { World, Self }

	public class AsyncOperation
	{
		internal string level;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Application
	{
		// Filled by the host: a builder for each scene, which makes its objects and sets their fields.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// Set by Quit: the host stops.
		public static bool quit;
		public static string loadedLevelName { get; private set; }
		static string next;
		static AsyncOperation loading;

		public static void LoadLevel(string name)
		{
			next = name;
		}

		// The load starts at once: a quarter is done on the call, a quarter more each frame, and the
		// level opens when it is whole.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			loading = new AsyncOperation { level = name, progress = 0.25f };
			return loading;
		}

		public static void Quit()
		{
			quit = true;
		}

		// One frame, as the engine runs it.
		public static void Frame()
		{
			Input.NextFrame();
			if (Time.timeScale > 0)
			{
				Scene.Each("FixedUpdate");
				Physics.Step();
			}
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Scene.Each("Update");
			foreach ((MonoBehaviour owner, IEnumerator routine) in Scene.coroutines.ToArray())
			{
				if (owner.destroyed || !routine.MoveNext())
					Scene.coroutines.Remove((owner, routine));
			}
			Scene.Each("OnGUI");
			if (loading != null && (loading.progress += 0.25f) >= 1f)
			{
				loading.isDone = true;
				next = loading.level;
			}
			if (next != null)
				Load(next);
		}

		// Every object of the current scene goes; the named builder makes the next, then Awake and
		// Start.
		static void Load(string name)
		{
			next = null;
			loading = null;
			foreach (Component c in Scene.objects.SelectMany(go => go.components))
				c.destroyed = c.gameObject.destroyed = true;
			Scene.objects.Clear();
			Scene.coroutines.Clear();
			Physics.touching.Clear();
			loadedLevelName = name;
			Scene.building = true;
			scenes[name]();
			Scene.building = false;
			foreach (Component c in Scene.objects.SelectMany(go => go.components).ToArray())
				Scene.Send(c, "Awake");
			Scene.Each(null);
		}
	}

	// The objects of the current scene, and the messages sent to their scripts by name.
	static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour, IEnumerator)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static bool building;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// The components of active objects.
		internal static T[] Live<T>()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
		}

		// Start once before a script's first frame message, then the message, if any.
		internal static void Each(string message)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				if (!b.gameObject.activeInHierarchy)
					continue;
				if (!b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
				if (message != null)
					Send(b, message);
			}
		}

		internal static void SendAll(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				Send(c, message, arg);
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m))
				methods[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && !c.destroyed)
				m.Invoke(c, args);
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public enum KeyCode { Space, Escape }

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>();

		// The host presses a key for the next frame, or holds it until it is released.
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		public static void Hold(KeyCode key)
		{
			held.Add(key);
		}

		public static void Release(KeyCode key)
		{
			held.Remove(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		internal static void NextFrame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}
}
