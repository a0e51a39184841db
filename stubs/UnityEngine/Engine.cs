// Engine stand-in: the frame loop, scenes, messages found by name, Invoke, coroutines, Time, Application,
// Debug and PlayerPrefs. The host registers a builder for each scene and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, so deltaTime is always 1/60 s times timeScale
		/// (about 0.0167 s at scale 1); in Unity frame time varies with the device's load.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static int holdWake;
		static List<GameObject> toWake = new List<GameObject>();
		static string pendingScene;

		/// <summary>The scene loaded last.</summary>
		public static string SceneName { get; private set; } = "";
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Exceptions thrown by scripts; Unity logs them and goes on.</summary>
		public static int ErrorCount { get; internal set; }

		class Invocation { public MonoBehaviour owner; public string method; public Action action; public float time; }

		public static void RegisterScene(string name, Action builder) => builders[name] = builder;

		/// <summary>Forgets every object, timer and scene, and reloads PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyGameObject(go);
			objects = new List<GameObject>(); scripts = new List<MonoBehaviour>(); invokes = new List<Invocation>();
			coroutines = new List<Coroutine>(); loads = new List<AsyncOperation>(); toWake = new List<GameObject>();
			holdWake = 0; pendingScene = null; SceneName = ""; QuitRequested = false; ErrorCount = 0;
			Time.Reset();
			PlayerPrefs.Reload();
		}

		public static IEnumerable<GameObject> Objects() => objects.FindAll(o => !o.destroyed);

		#region Scenes
		internal static void RequestLoad(string name)
		{
			// An unregistered scene throws an ArgumentException here, where Unity logs an error
			// and carries on.
			if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered.");
			pendingScene = name;
		}

		/// <summary>Destroys what the last scene made (all but objects kept by DontDestroyOnLoad), builds the
		/// scene, then wakes its objects in creation order.</summary>
		public static void LoadScene(string name)
		{
			if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered.");
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyGameObject(go);
			SceneName = name;
			Hold(() => builders[name]());
		}

		/// <summary>Runs make with waking held back, then wakes what it made: fields are wired before any Awake.</summary>
		internal static void Hold(Action make)
		{
			holdWake++;
			try { make(); }
			finally { holdWake--; }
			if (holdWake > 0) return;
			List<GameObject> wake = toWake;
			toWake = new List<GameObject>();
			foreach (GameObject go in wake)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) Wake(mb);
		}

		internal static AsyncOperation LoadAsync(string name)
		{
			if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered.");
			AsyncOperation op = new AsyncOperation { scene = name };
			loads.Add(op);
			return op;
		}
		#endregion

		#region Objects and life cycle
		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (holdWake > 0) toWake.Add(go);
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			scripts.Add(mb);
			if (holdWake == 0) Wake(mb);
			else if (!toWake.Contains(c.gameObject)) toWake.Add(c.gameObject);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && !mb.onEnableSent && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.onEnableSent = true; Send(mb, "OnEnable"); }
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.onEnableSent) return;
			mb.onEnableSent = false;
			Send(mb, "OnDisable");
		}

		static void ForTree(GameObject go, Action<GameObject> act)
		{
			act(go);
			foreach (Transform child in go.transform.children.ToArray()) ForTree(child.gameObject, act);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (holdWake > 0) return;
			ForTree(go, o =>
			{
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour mb)
					{
						if (nowActive) Wake(mb);
						else { Sleep(mb); StopCoroutines(mb); }
					}
			});
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (holdWake > 0 || !mb.awoken) return;
			if (mb.enabled) Wake(mb); else Sleep(mb);
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			ForTree(go, o =>
			{
				foreach (Component c in o.components.ToArray()) DestroyComponent(c);
				o.destroyed = true;
			});
			go.transform.parentLink?.children.Remove(go.transform);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb) { Sleep(mb); StopCoroutines(mb); }
			c.destroyed = true;
		}

		internal static T Clone<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			GameObject copy = null;
			Hold(() => copy = CloneTree(source, source.transform.parent));
			copy.name = source.name + "(Clone)";
			if (original is GameObject) return copy as T;
			return (T)(object)copy.components[source.components.IndexOf((Component)(object)original)];
		}

		static GameObject CloneTree(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			if (source.transform is RectTransform) copy.MakeRect();
			Transform t = copy.transform, s = source.transform;
			t.SetParent(parent, false);
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.CloneRaw();
				if (cc is MonoBehaviour mb) { mb.awoken = mb.started = mb.onEnableSent = false; scripts.Add(mb); }
				if (cc is Animator an) an.CopyState();
				copy.Attach(cc);
			}
			foreach (Transform child in s.children) CloneTree(child.gameObject, t);
			if (!source.activeSelf) copy.SetActive(false);
			return copy;
		}
		#endregion

		#region Messages
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; goto done; }
			done:
			return methods[(type, name, args)] = found;
		}

		/// <summary>Calls a script's method by name, private ones too; false when it has none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object[] args, out object result)
		{
			result = null;
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = Find(mb.GetType(), name, 0); args = new object[0]; }
			if (m == null) return false;
			if (args.Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				if (args[0] != null && !p.IsInstanceOfType(args[0])) args = new[] { Convert.ChangeType(args[0], p) };
			}
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		static object Send(MonoBehaviour mb, string name)
		{
			Call(mb, name, new object[0], out object result);
			return result;
		}

		internal static void Report(Exception e)
		{
			ErrorCount++;
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}
		#endregion

		#region Invoke and coroutines
		internal static void AddInvoke(MonoBehaviour owner, string method, float delay) =>
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay });

		internal static void After(float delay, Action action) =>
			invokes.Add(new Invocation { action = action, time = Time.time + delay });

		internal static void CancelInvokes(MonoBehaviour owner, string method) =>
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

		internal static bool IsInvoking(MonoBehaviour owner, string method) =>
			invokes.Exists(i => i.owner == (object)owner && i.method == method);

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner) co.done = true;
		}

		static void Resume(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.wait = y;
			co.frame = Time.frameCount;
			if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
			else if (y is IEnumerator nested) co.wait = StartCoroutine(co.owner, nested);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.until - 1e-5f;
				case Coroutine inner: return inner.done;
				case AsyncOperation op: return op.isDone;
				default: return Time.frameCount > co.frame;
			}
		}
		#endregion

		#region Frames
		/// <summary>One frame: Start, FixedUpdate (one physics step a frame), Update, due Invokes and coroutines,
		/// scene loading, LateUpdate, then a requested scene load.</summary>
		public static void Step()
		{
			Time.Advance();
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.awoken && !mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
				}
			ForEachLive("FixedUpdate");
			ForEachLive("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time + 1e-5f || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.action != null) i.action();
				else if (!i.owner.destroyed && !Call(i.owner, i.method, new object[0], out _))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.owner.destroyed) co.done = true;
				else if (!co.done && Ready(co)) Resume(co);
			coroutines.RemoveAll(c => c.done);
			foreach (AsyncOperation op in loads.ToArray())
			{
				// Progress climbs 0.3 a frame up to 0.9 (0.3, 0.6, 0.9 over three frames), and the
				// scene loads on the next frame that finds allowSceneActivation true; Unity's
				// progress follows the real loading work instead.
				if (op.progress < 0.9f) op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
				else if (op.allowSceneActivation) { loads.Remove(op); LoadScene(op.scene); op.progress = 1f; op.isDone = true; }
			}
			ForEachLive("LateUpdate");
			scripts.RemoveAll(s => s.destroyed);
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		static void ForEachLive(string message)
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.started && mb.isActiveAndEnabled) Send(mb, message);
		}

		/// <summary>Runs frames for that many seconds of frame time.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}
		#endregion
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			unscaledTime += Engine.FrameTime;
			frameCount++;
		}

		internal static void Reset()
		{
			timeScale = 1f; deltaTime = 0; time = 0; unscaledTime = 0; frameCount = 0;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>The game's target.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string loadedLevelName => Engine.SceneName;
		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadAsync(name);
		/// <summary>
		/// Only logs the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("[url] open " + url);

		public static void Quit()
		{
			Debug.Log("[app] quit");
			// Only sets a flag that stops Engine.Run; Unity's player closes the application.
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 here, where Unity reports the real screen's size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Input
	{
		/// <summary>The device lies still.</summary>
		public static Vector3 acceleration => Vector3.zero;
	}

	/// <summary>Saved to a plain text file, one "key type value" line each: the path in PLAYERPREFS_FILE, else
	/// .playerprefs under the user's home.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		public static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs") : path;
			}
		}

		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length == 3) values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : (object)p[2];
					}
				return values;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value);
			string dir = Path.GetDirectoryName(FilePath);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		/// <summary>
		/// Each set or delete rewrites the whole file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		/// <summary>
		/// Tabs and line breaks become spaces so a value cannot break the one-line-per-key file, so
		/// a string read back can differ from the one stored; Unity keeps strings as given.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value.Replace('\t', ' ').Replace('\n', ' '); Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
