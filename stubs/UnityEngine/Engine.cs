// Stand-in for the Unity engine's player loop: it wakes scripts, runs frames of 0.02 s with their
// messages, coroutines, physics steps, destroys and scene loads. Engine is the host's own class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal int frame;
			internal double until;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(Object obj, double at)> doomed = new List<(Object, double)>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene, activeScene = "";
		internal static bool building;
		internal static int frame;
		internal static double time;
		static double fixedDue;
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>(host) Forgets every object, scene, key and setting, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			routines.Clear();
			doomed.Clear();
			scenes.Clear();
			pendingScene = null;
			activeScene = "";
			building = false;
			frame = 0;
			time = fixedDue = 0;
			Time.timeScale = 1;
			Time.time = 0;
			Input.Reset();
			Application.quitting = null;
			PlayerPrefs.prefs = null;
			Screen.SetResolution(1280, 720, false);
			Physics.touching.Clear();
		}

		/// <summary>(host) Runs frames for the given seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / 0.02f); i > 0; i--) Step();
		}

		/// <summary>(host) Runs one frame of 0.02 s.</summary>
		public static void Step()
		{
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			Time.time = (float)time;
			foreach (MonoBehaviour m in Scripts())
			{
				if (m.isOn && !m.started)
				{
					m.started = true;
					Send(m, "Start");
				}
			}
			for (fixedDue += Time.deltaTime; fixedDue > 0.02 - 1e-6; fixedDue -= 0.02)
			{
				Time.deltaTime = 0.02f;
				Broadcast("FixedUpdate");
				Physics.Simulate();
			}
			Time.deltaTime = 0.02f * Time.timeScale;
			Broadcast("Update");
			foreach (Animation a in Active(typeof(Animation))) a.Advance(Time.deltaTime);
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.frame < frame && time >= r.until && !Advance(r)) routines.Remove(r);
			Broadcast("LateUpdate");
			foreach ((Object obj, double at) d in doomed.ToArray())
			{
				if (time >= d.at - 1e-5)
				{
					doomed.Remove(d);
					DestroyNow(d.obj);
				}
			}
			if (pendingScene != null) LoadPendingScene();
			Input.Clear();
		}

		static void LoadPendingScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.kept) DestroyNow(g);
			activeScene = name;
			Debug.Log("Scene: " + name);
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) Refresh(g);
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (Component c in Active(typeof(MonoBehaviour))) found.Add((MonoBehaviour)c);
			return found;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour m in Scripts())
				if (m.isOn && m.started) Send(m, message);
		}

		internal static List<Component> Active(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found;
		}

		// Calls a message on a script by name, found on its type or a base type whatever its access.
		internal static void Send(MonoBehaviour m, string message, object value = null)
		{
			(Type, string, bool) key = (m.GetType(), message, value != null);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				int most = value != null ? 1 : 0;
				for (Type t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == message && candidate.GetParameters().Length <= most && (method == null || candidate.GetParameters().Length > method.GetParameters().Length))
							method = candidate;
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				// When a message method returns an IEnumerator, such as a coroutine Start, its
				// result is dropped here, so the body never runs; Unity starts such a method as a
				// coroutine.
				method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// Runs Awake and OnEnable on scripts that have become active, and stops those that no longer are.
		internal static void Refresh(GameObject g)
		{
			if (building) return;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour m) || m.destroyed) continue;
				if (g.activeInHierarchy && !m.isOn)
				{
					m.isOn = true;
					if (!m.awoken)
					{
						m.awoken = true;
						Send(m, "Awake");
					}
					if (m.isOn) Send(m, "OnEnable");
				}
				else if (!g.activeInHierarchy && m.isOn)
				{
					Stop(m);
				}
			}
			foreach (Transform child in g.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Advance(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.frame = frame;
			// Any yielded value other than WaitForSeconds, including a Coroutine or another
			// IEnumerator, waits one frame here. Unity waits for a yielded coroutine to finish and
			// runs a yielded IEnumerator as a nested coroutine.
			r.until = r.body.Current is WaitForSeconds w ? time + w.seconds - 1e-5 : 0;
			return true;
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in g.components) Kill(c);
				g.destroyed = true;
				objects.Remove(g);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			}
			else
			{
				Kill((Component)o);
				((Component)o).owner.components.Remove((Component)o);
			}
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m) Stop(m);
		}

		// A script that is off gets no messages and its coroutines end.
		static void Stop(MonoBehaviour m)
		{
			// Unlike Unity, turning a script off here sends no OnDisable, and destroying it sends
			// no OnDestroy.
			m.isOn = false;
			routines.RemoveAll(r => r.owner == m);
		}

		// AddComponent's defaults, as Unity's serializer leaves a script's public fields.
		internal static void SetSerializedDefaults(Component c)
		{
			if (c.GetType().Assembly == typeof(Engine).Assembly) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) continue;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		internal static GameObject Copy(GameObject original, Vector3? position = null, Quaternion? rotation = null)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original.transform, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			Refresh(copy);
			return copy;
		}

		static GameObject CopyTree(Transform t, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(t.name) { tag = t.tag };
			g.activeSelf = t.gameObject.activeSelf;
			g.transform.localPosition = t.localPosition;
			g.transform.localRotation = t.localRotation;
			g.transform.localScale = t.localScale;
			map[t.gameObject] = g;
			map[t] = g.transform;
			foreach (Component c in t.gameObject.components)
				if (!(c is Transform)) map[c] = g.Attach(c.GetType());
			foreach (Transform child in t.children)
			{
				Transform copy = CopyTree(child, map).transform;
				copy.parentTransform = g.transform;
				g.transform.children.Add(copy);
			}
			return g;
		}

		// Copies what Unity would serialize: every field of an engine component, with its own material and
		// animation states, and a script's public fields and event handlers.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == typeof(Engine).Assembly || f.IsPublic || typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, MapValue(f.GetValue(from), map));
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Material m) return new Material { color = m.color };
			if (value is Dictionary<string, AnimationState> states)
			{
				Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
				foreach (KeyValuePair<string, AnimationState> s in states)
					copy[s.Key] = new AnimationState { time = s.Value.time, speed = s.Value.speed, length = s.Value.length, playing = s.Value.playing };
				return copy;
			}
			if (value is Delegate d)
			{
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList())
					result = Delegate.Combine(result, part.Target is Object target && map.TryGetValue(target, out Object copy)
						? Delegate.CreateDelegate(d.GetType(), copy, part.Method) : part);
				return result;
			}
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these keys exist here, numbered 0 to 7, whereas Unity's KeyCode has many more keys
		/// with other values, such as Return at 13.
		/// </summary>
		None, Return, Escape, Space, UpArrow, M, P, R
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>(host) The key is down during the next frame.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }
		/// <summary>(host) The button is down during the next frame.</summary>
		public static void PressButton(string buttonName) { buttons.Add(buttonName); }
		/// <summary>(host) The axis gives this value until set again.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		/// <summary>
		/// Unity's GetAxis applies smoothing to the raw value, but here it returns the raw value.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

		internal static void Clear()
		{
			keys.Clear();
			buttons.Clear();
		}

		internal static void Reset()
		{
			Clear();
			axes.Clear();
		}
	}

	public static class Application
	{
		public static Action quitting;
		/// <summary>
		/// Here Quit only raises quitting; in a built Unity player it also ends the application.
		/// </summary>
		public static void Quit() { if (quitting != null) quitting(); }
	}

	// Kept in PlayerPrefs.txt in the working folder, a "key=value" line each.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		internal static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (System.IO.File.Exists(FileName))
						foreach (string line in System.IO.File.ReadAllLines(FileName))
							if (line.Contains('=')) prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return prefs;
			}
		}

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			// Each set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save or quitting.
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Prefs) lines.Add(pair.Key + "=" + pair.Value);
			System.IO.File.WriteAllLines(FileName, lines);
		}

		public static int GetInt(string key) { return Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key) { return Prefs.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;

		/// <summary>
		/// The fullscreen argument is ignored and the size changes at once; Unity also applies the
		/// fullscreen mode and shows the new size only after the current frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public class Display
	{
		public static Display main = new Display();
		/// <summary>
		/// The native size is fixed at 1920 by 1080 here, whereas Unity reports the real monitor's
		/// size.
		/// </summary>
		public int systemWidth { get { return 1920; } }
		public int systemHeight { get { return 1080; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		/// <summary>
		/// The context is ignored and warnings print as plain log lines, whereas Unity tags them as
		/// warnings.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>(host) Registers the code that builds a scene, as an editor's scene file would hold it.</summary>
		public static void AddScene(string sceneName, System.Action build) { Engine.scenes[sceneName] = build; }

		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
