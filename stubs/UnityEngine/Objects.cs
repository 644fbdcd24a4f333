// Stand-in for Unity's object model and player loop (UnityEngine core): objects, components, messages, coroutines, time, screen, application, prefs and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: runs frames, resets the scene and plays the user, the room and the devices.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Captions, labels and window titles drawn in the last OnGUI pass.</summary>
		public static readonly List<string> GuiDrawn = new List<string>();
		/// <summary>Textures drawn or shown in the last OnGUI pass.</summary>
		public static readonly List<Texture> GuiTextures = new List<Texture>();
		internal static string pressedButton, pressNext;
		internal static Vector3 hostMouse;
		internal static bool hostButton;
		/// <summary>Samples that the room makes: sample n sounds n / frequency seconds after the scene starts.</summary>
		public static float[] RoomSamples = new float[0];
		/// <summary>Permissions that the user refused.</summary>
		public static UserAuthorization RefusedAuthorization;

		/// <summary>Presses the button with this caption in the next OnGUI pass.</summary>
		public static void PressButton(string caption) { pressNext = caption; }

		/// <summary>Puts the mouse at a screen position, with its left button held or not, for the next frames.</summary>
		public static void SetMouse(Vector2 position, bool held) { hostMouse = position; hostButton = held; }

		/// <summary>The fingers on the screen for the next frames, with their phases as given.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		public static void Run(float seconds, float deltaTime = 1 / 60f)
		{
			for (int n = (int)Math.Round(seconds / deltaTime); n > 0; n--)
				Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 1 / 60f)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			Microphone.Advance();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.awoken && Live(b)) { b.started = true; Call(b, "Start"); }
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.Ready && !c.Step()) c.done = true;
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			foreach (Camera cam in Components<Camera>().Where(c => c.enabled).ToList())
			{
				foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (b.started && Live(b)) Call(b, "OnPreRender");
				cam.Render();
			}
			GuiDrawn.Clear();
			GuiTextures.Clear();
			pressedButton = pressNext;
			pressNext = null;
			Each("OnGUI");
			pressedButton = null;
			foreach (var d in destroys.Where(d => d.Value <= Time.timeAsDouble + 1e-6).ToList())
			{
				destroys.Remove(d);
				d.Key.DestroyNow();
			}
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) g.DestroyNow();
			objects.Clear(); coroutines.Clear(); destroys.Clear();
			GuiDrawn.Clear(); GuiTextures.Clear(); pressedButton = pressNext = null;
			hostMouse = Vector3.zero; hostButton = false; Input.Reset();
			RoomSamples = new float[0]; RefusedAuthorization = 0;
			Time.timeAsDouble = 0; Time.frameCount = 0;
			Screen.SetResolution(1024, 768, false);
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.dataPath = Application.persistentDataPath = Directory.GetCurrentDirectory();
			Application.loadedLevelName = null;
			PlayerPrefs.values.Clear();
			GUI.matrix = Matrix4x4.identity;
			WebCamTexture.devices = new WebCamDevice[0];
			Microphone.End(null);
			AudioSettings.outputSampleRate = 48000;
			RenderTexture.active = null;
			Physics.touching.Clear();
		}

		internal static IEnumerable<T> Components<T>() where T : Component
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b)) Call(b, message);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = found;
			}
			return found;
		}

		internal static bool Call(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m == null) return false;
			Invoke(b, m, m.GetParameters().Length == 0 ? null : args.Length == 0 ? new object[] { null } : args);
			return true;
		}

		internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return; }
			if (result is IEnumerator routine) b.StartCoroutine(routine);
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine c in coroutines)
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
		}
	}

	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + t)); }

		internal virtual void DestroyNow() { destroyed = true; }

		/// <summary>
		/// Only a GameObject can be copied here, so a component passed in fails the cast, unlike
		/// Unity, which clones the component's GameObject and returns the copied component; the
		/// copy's Awake also waits for the next Engine.Frame instead of running inside the call.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Copy(new Dictionary<Object, Object>(), true); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Engine.objects.Where(g => g.activeInHierarchy)
				.SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).ToArray()).ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}

		internal Object ShallowCopy() { Object copy = (Object)MemberwiseClone(); copy.id = ++nextId; return copy; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (!value) Engine.StopInactiveCoroutines();
		}

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake and Start wait for the next Engine.Frame, unlike Unity, which calls Awake
			// inside AddComponent when the object is active.
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName, object value = null)
		{
			if (!Send(methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object value = null)
		{
			if (!Broadcast(methodName, value)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		internal bool Send(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(b, methodName, value);
			return received;
		}

		bool Broadcast(string methodName, object value)
		{
			bool received = activeInHierarchy && Send(methodName, value);
			foreach (Transform child in transform.children.ToList())
				received |= child.gameObject.Broadcast(methodName, value);
			return received;
		}

		/// <summary>
		/// Matches only the object's own name, unlike Unity, which also takes a slash-separated
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
			foreach (Component c in components) c.destroyed = true;
			transform.parent = null;
			destroyed = true;
			Engine.objects.Remove(this);
			Engine.StopInactiveCoroutines();
		}

		/// <summary>Copies this object, its components and its children; references inside the copy point at the copy.</summary>
		internal GameObject Copy(Dictionary<Object, Object> map, bool top)
		{
			GameObject g = (GameObject)ShallowCopy();
			map[this] = g;
			g.name = top ? name + "(Clone)" : name;
			g.components = new List<Component>();
			foreach (Component c in components)
			{
				Component k = (Component)c.ShallowCopy();
				k.awoken = k.started = false;
				if (k is Transform t) { t.children = new List<Transform>(); t.parentTransform = null; }
				if (k is Renderer r) r.instance = null;
				g.Attach(k);
				map[c] = k;
			}
			Engine.objects.Add(g);
			foreach (Transform child in transform.children)
				child.gameObject.Copy(map, false).transform.parent = g.transform;
			if (top)
				foreach (Component k in map.Values.OfType<Component>())
					for (Type type = k.GetType(); type != typeof(Component); type = type.BaseType)
						foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (f.GetValue(k) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(k, mapped);
			return g;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this sends no OnEnable or OnDisable, unlike Unity; a disabled script just misses
		/// Start and the per-frame messages until it is enabled again.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Step()) Engine.coroutines.Add(c);
			return c;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		internal Transform parentTransform;

		/// <summary>
		/// Position, rotation and scale are stored per object with no link to the parent, so moving
		/// a parent leaves its children where they are, unlike Unity.
		/// </summary>
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		double resumeAt;
		int frame;

		internal bool Step()
		{
			try { if (!routine.MoveNext()) return false; }
			catch (Exception e) { Debug.LogError(e); return false; }
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is WaitForSeconds w) resumeAt = Time.timeAsDouble + w.seconds;
			return true;
		}

		internal bool Ready
		{
			get
			{
				if (Time.frameCount <= frame) return false;
				if (wait is WaitForSeconds) return Time.timeAsDouble >= resumeAt - 1e-6;
				if (wait is AsyncOperation op) return op.isDone;
				return true;
			}
		}
	}

	public static class Time
	{
		internal static double timeAsDouble;
		public static float time { get { return (float)timeAsDouble; } }
		/// <summary>
		/// Follows game time here, unlike Unity, where it counts real seconds since startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)timeAsDouble; } }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; private set; }
		public static int frameCount { get; internal set; }

		internal static void Advance(double dt)
		{
			timeAsDouble += dt;
			// fixedDeltaTime is made the frame's delta and FixedUpdate runs once per frame, unlike
			// Unity, where fixed steps have their own interval and may run zero or several times
			// in a frame.
			deltaTime = fixedDeltaTime = (float)dt;
			frameCount++;
		}
	}

	public static class Screen
	{
		internal static Texture2D texture = new Texture2D(0, 0);
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			texture = new Texture2D(width, height);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, OSXEditor, IPhonePlayer, Android }

	[Flags]
	public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
		public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
		public static string loadedLevelName { get; internal set; }

		/// <summary>Unloads the scene at the end of the frame; the level's own objects are the host's to build.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			foreach (GameObject g in Engine.objects) Object.Destroy(g);
		}

		/// <summary>
		/// The request is done at once and asks nobody, unlike Unity; the answer that
		/// HasUserAuthorization gives comes from Engine.RefusedAuthorization.
		/// </summary>
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation { isDone = true }; }
		public static bool HasUserAuthorization(UserAuthorization mode) { return (Engine.RefusedAuthorization & mode) == 0; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are kept only in memory and are cleared by Engine.Reset, unlike Unity, which
		/// stores them between runs.
		/// </summary>
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public sealed class MultilineAttribute : Attribute { }

	public sealed class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component, unlike Unity.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
