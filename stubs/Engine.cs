// Stand-in for the Unity engine, the host that can't be had here: nothing is rendered, no physics is simulated; the host calls Engine.Frame().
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
		public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

		// Public fields that point into the clone's hierarchy point to the clone's parts.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original as GameObject ?? ((Component)(Object)original).gameObject, map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in map.Keys.OfType<Component>().Where(c => !(c is Transform)).ToList())
			{
				// Only public instance fields are copied onto the clone here. Unity also copies
				// private fields marked SerializeField, which in this stub keep their constructor
				// values.
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(map[c], f.GetValue(c) is Object o && map.ContainsKey(o) ? map[o] : f.GetValue(c));
				((GameObject)map[c.gameObject]).Add((Component)map[c]);
			}
			return (T)map[original];
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components) map[c] = (Component)Activator.CreateInstance(c.GetType());
			foreach (var child in original.transform.children) Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		public static void Destroy(Object obj, float t) => Engine.destroys.Add((obj as GameObject, Time.time + t));
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		// A prefab is kept out of the scene: no frame calls, Find does not see it; its clones are in the scene.
		public bool prefab;
		internal bool active = true;
		internal readonly List<Component> components = new();
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool inScene => active && !destroyed && (transform.parent ? transform.parent.gameObject.inScene : !prefab);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes here. Unity also sends OnDisable or OnEnable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.inScene);

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity gives a component's constructor no screen size.
			var (w, h) = (Screen.width, Screen.height);
			(Screen.width, Screen.height) = (0, 0);
			var c = new T();
			(Screen.width, Screen.height) = (w, h);
			Add(c);
			return c;
		}

		internal void Add(Component c)
		{
			c.go = this;
			components.Add(c);
			// As Unity's serializer does, null public GUIStyle fields are created.
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
			if (inScene) foreach (var m in new[] { "Awake", "OnEnable" }) (c as MonoBehaviour)?.Call(m);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform p;
		internal readonly List<Transform> children = new();

		public Transform parent
		{
			get => p;
			set { p?.children.Remove(this); p = value; value?.children.Add(this); }
		}
		public Vector3 position
		{
			get => p ? p.position + p.rotation * localPosition : localPosition;
			set => localPosition = p ? Quaternion.Inverse(p.rotation) * (value - p.position) : value;
		}
		public Quaternion rotation
		{
			get => p ? p.rotation * localRotation : localRotation;
			set => localRotation = p ? Quaternion.Inverse(p.rotation) * value : value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public Transform Find(string path)
		{
			var t = this;
			foreach (var name in path.Split('/')) t = t?.children.FirstOrDefault(c => c.gameObject.name == name);
			return t;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		// Unity finds its messages by name, public or private.
		internal void Call(string method, params object[] args)
			=> GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine
	{
		public static readonly List<GameObject> objects = new();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new();
		internal static readonly List<(GameObject obj, float time)> destroys = new();

		// One frame, as Unity plays it: Start once, Update, Invoke, coroutines, LateUpdate, OnGUI, then the objects whose Destroy time has come.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			Each("Update");
			foreach (var i in Due(invokes, i => i.time)) i.owner.Call(i.method);
			routines.RemoveAll(r => !r.owner.gameObject.inScene);
			foreach (var r in Due(routines, r => r.time)) Resume(r.owner, r.routine);
			Each("LateUpdate");
			Each("OnGUI");
			foreach (var d in Due(destroys, d => d.time)) Kill(d.obj);
			Input.keysDown.Clear();
			GUI.click = null;
		}

		// Removes every object, as loading another level does.
		public static void Clear()
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			Input.touches.Clear();
		}

		// Unity's physics calls OnCollisionEnter on an object's behaviours when it meets another.
		public static void Collide(GameObject obj, GameObject other)
		{
			// Only obj's behaviours get the message here, while Unity's physics sends
			// OnCollisionEnter to both objects.
			foreach (var b in obj.components.OfType<MonoBehaviour>().ToList()) b.Call("OnCollisionEnter", new Collision { gameObject = other });
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static List<T> Due<T>(List<T> list, Func<T, float> time)
		{
			var due = list.Where(x => time(x) <= Time.time).ToList();
			list.RemoveAll(due.Contains);
			return due;
		}

		static List<MonoBehaviour> Behaviours() => objects.Where(g => g.inScene).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Each(string method)
		{
			foreach (var b in Behaviours()) if (b.started && b.gameObject.inScene) b.Call(method);
		}

		/// <summary>
		/// No OnDestroy is sent here, whereas Unity calls it on the destroyed object's behaviours.
		/// </summary>
		static void Kill(GameObject obj)
		{
			obj.destroyed = true;
			objects.Remove(obj);
			foreach (var child in obj.transform.children) Kill(child.gameObject);
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new();
		public static readonly Dictionary<string, float> axes = new();
		public static readonly List<Touch> touches = new();
		public static Vector3 acceleration;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		public static int width, height;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUISkin : Object { }
	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState normal = new(), hover = new(), active = new(); }

	public static class GUI
	{
		public static GUISkin skin;
		// The host's click for the next frame, in GUI coordinates (origin top left), and what the last frame drew.
		public static Vector2? click;
		public static readonly List<(string what, Rect rect)> drawn = new();
		public static void Click(string what) => click = drawn.First(d => d.what == what).rect.center;
		public static void DrawTexture(Rect position, Texture image) => drawn.Add(("DrawTexture " + image?.name, position));
		public static void Label(Rect position, string text) => drawn.Add(("Label " + text, position));
		public static bool Button(Rect position, string text) => Button(position, text, null);
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(("Button " + (text != "" ? text : style?.normal.background?.name), position));
			return click.HasValue && position.Contains(click.Value);
		}
	}

	public static class Resources
	{
		// The art is missing: a blank placeholder named after the path.
		public static Object Load(string path) => new Texture2D { name = path };
		public static Object Load(string path, Type systemTypeInstance) => Load(path);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> prefs = new();
		public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
		public static void SetString(string key, string value) => prefs[key] = value;
		/// <summary>
		/// Nothing is written here: prefs live in memory for the process only, whereas Unity saves
		/// them to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() => prefs.Clear();
	}

	public class Collision { public GameObject gameObject; }
	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, force;
		public bool freezeRotation;
		/// <summary>
		/// Forces only add up in force here, and nothing moves the body, whereas Unity's physics
		/// turns them into velocity.
		/// </summary>
		public void AddForce(Vector3 f) => force += f;
	}

	public static class Physics
	{
		/// <summary>
		/// Does nothing here, since no physics runs; in Unity it stops contacts between the two
		/// colliders.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		float end;
		public bool isPlaying => Time.time < end;
		public void Play() => end = Time.time + clip.length;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool quit;
		/// <summary>
		/// Only the number changes here, whereas Unity loads the scene and replaces its objects.
		/// The host calls Engine.Clear itself.
		/// </summary>
		public static void LoadLevel(int index) => loadedLevel = index;
		/// <summary>
		/// Only sets a flag for the host to print, whereas Unity closes the application.
		/// </summary>
		public static void Quit() => quit = true;
	}

	public enum AndroidActivityIndicatorStyle { DontShow, Large }

	public static class Handheld
	{
		public static AndroidActivityIndicatorStyle activityIndicatorStyle;
		public static bool activityIndicatorStarted;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => activityIndicatorStyle = style;
		public static void StartActivityIndicator() => activityIndicatorStarted = true;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
