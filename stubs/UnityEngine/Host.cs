// Stand-in for the Unity engine's player loop, with the host-facing calls that a start or a test
// uses in place of the engine and its scenes: reset the world, build scene objects, register
// prefabs, run frames, and read what the engine was asked to do (levels loaded, URLs opened).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Builds the objects that a level's scene holds, when Application.LoadLevel loads it.</summary>
		public static Action<int> SceneBuilder;
		/// <summary>Builds a prefab that Resources.Load asks for, by its path; it is built once as an asset.</summary>
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		public static readonly List<int> LoadedLevels = new List<int>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		/// <summary>
		/// The screen size is a fixed setting here, not read from a device as in Unity.
		/// </summary>
		public static int ScreenWidth = 1080;
		public static int ScreenHeight = 1920;
		public static SystemLanguage Language = SystemLanguage.English;
		public static string DataPath;
		public static string RemoteRoot;
		public static string DeviceId;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static float Time { get; private set; }
		public static float DeltaTime { get; private set; }
		static int Frame;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		/// <summary>Components whose Awake/OnEnable/OnDisable waits for the end of a build.</summary>
		static readonly List<Component> pending = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static int deferDepth;
		static int order;
		static int assetDepth;
		static int pendingLevel = -1;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		static Host() { Reset(); }

		/// <summary>Empties the world and the clock, sets the screen and system language back to their
		/// defaults, and reads the settings from the environment:
		/// UNITY_DATA_PATH (persistentDataPath and PlayerPrefs), UNITY_REMOTE_ROOT (a folder or a
		/// loopback address that serves every http(s) URL), UNITY_DEVICE_ID.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentValue == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			pending.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Physics.Clear();
			Prefabs.Clear();
			LoadedLevels.Clear();
			OpenedUrls.Clear();
			Logs.Clear();
			Exceptions.Clear();
			KeysDown.Clear();
			ScreenWidth = 1080;
			ScreenHeight = 1920;
			Language = SystemLanguage.English;
			SceneBuilder = null;
			deferDepth = assetDepth = 0;
			pendingLevel = -1;
			Time = DeltaTime = 0f;
			Frame = 0;
			Resources.Clear();
			DataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
			if (string.IsNullOrEmpty(DataPath)) DataPath = Path.Combine(Path.GetTempPath(), "unity-player-data");
			RemoteRoot = Environment.GetEnvironmentVariable("UNITY_REMOTE_ROOT");
			DeviceId = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
			// Without UNITY_DEVICE_ID the device id falls back to one fixed value, unlike Unity,
			// where it comes from the device.
			if (string.IsNullOrEmpty(DeviceId)) DeviceId = "0f3c2a6b9d1e4f5a";
			Application.Loaded(0);
			PlayerPrefs.Load();
			// The random source is reseeded with a fixed seed here, so every reset gives the same
			// sequence, unlike Unity, which seeds it differently at each start.
			Random.source = new System.Random(0);
			Device.Reset();
			TouchScreenKeyboard.current = null;
			AudioListener.volume = 1f;
		}

		// ---- the scene ----

		internal static void Register(GameObject go)
		{
			go.order = order++;
			if (assetDepth > 0) go.isAsset = true;
			else objects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }

		/// <summary>Builds scene objects: Awake and OnEnable wait until the build ends, so that a
		/// script finds every object and inspector field that the scene holds, as at a level load.</summary>
		public static void Build(Action build)
		{
			using (Deferred()) build();
		}

		internal static IDisposable Deferred() { return new Defer(); }

		class Defer : IDisposable
		{
			bool disposed;
			public Defer() { deferDepth++; }
			public void Dispose()
			{
				if (disposed) return;
				disposed = true;
				if (--deferDepth > 0) return;
				// Deferred Awake and OnEnable run here in the order the components were created,
				// an order that Unity does not guarantee across objects.
				Component[] todo = pending.OrderBy(c => c.order).ToArray();
				pending.Clear();
				foreach (Component c in todo) Refresh(c);
			}
		}

		internal static GameObject BuildAsset(Func<GameObject> build)
		{
			assetDepth++;
			try { return build(); }
			finally { assetDepth--; }
		}

		internal static void Added(Component c)
		{
			c.order = order++;
			if (c.gameObject.isAsset) return;
			components.Add(c);
			Refresh(c);
		}

		/// <summary>Awake on first activation, then OnEnable/OnDisable as the component goes live or not.</summary>
		internal static void Refresh(Component c)
		{
			if (c.destroyed || c.gameObject.isAsset) return;
			if (deferDepth > 0)
			{
				if (!pending.Contains(c)) pending.Add(c);
				return;
			}
			if (!c.gameObject.activeInHierarchy)
			{
				if (c.enabledCalled) { c.enabledCalled = false; Messages.Engine(c, "OnDisable"); }
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				Messages.Engine(c, "Awake");
				if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			}
			bool live = c.Live;
			if (live && !c.enabledCalled) { c.enabledCalled = true; Messages.Engine(c, "OnEnable"); }
			else if (!live && c.enabledCalled) { c.enabledCalled = false; Messages.Engine(c, "OnDisable"); }
		}

		internal static void RefreshHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy) coroutines.RemoveAll(r => IsUnder(r.owner, go));
			foreach (Component c in go.GetComponentsInChildren<Component>(true)) Refresh(c);
		}

		static bool IsUnder(Component c, GameObject go)
		{
			for (Transform t = c.transform; t != null; t = t.parentValue)
				if (t.gameObject == go) return true;
			return false;
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray().Reverse()) if (!(c is Transform)) DestroyNow(c);
				go.transform.AttachTo(null);
				go.transform.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				if (comp.enabledCalled) { comp.enabledCalled = false; Messages.Engine(comp, "OnDisable"); }
				if (comp.awoken) Messages.Engine(comp, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				components.Remove(comp);
				coroutines.RemoveAll(r => r.owner == comp);
				invokes.RemoveAll(i => i.owner == comp);
				return;
			}
			// Any other object is only flagged as destroyed here and nothing is released, unlike
			// Unity, which frees the asset.
			obj.destroyed = true;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co)
		{
			if (co == null) return;
			co.done = true;
			coroutines.Remove(co);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(r => r.owner == owner);
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null) { co.stack.Push(nested); continue; }
				co.wait = current is WaitForSeconds ? (object)(Time + ((WaitForSeconds)current).seconds) : current;
				co.waitFrame = Frame;
				return;
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				object w = co.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame || co.waitFrame >= Frame) ready = false;
				else if (w is float) ready = Time >= (float)w - 1e-5f;
				else if (w is WWW) ready = ((WWW)w).isDone;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else ready = true;
				if (ready) Advance(co);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time + delay });
		}

		// ---- the frame ----

		/// <summary>One frame: Start, FixedUpdate and physics, Update, Invoke, coroutines, LateUpdate,
		/// end of frame, destroys, and a level load that was asked for.</summary>
		public static void Step(float deltaTime = 1f / 30f)
		{
			Frame++;
			DeltaTime = deltaTime;
			Time += deltaTime;
			foreach (Component c in components.ToArray())
			{
				if (c.started || !c.awoken || !c.Live || !(c is MonoBehaviour)) continue;
				c.started = true;
				Messages.Engine(c, "Start");
			}
			// FixedUpdate and the physics step run exactly once per frame here, whatever deltaTime
			// is, unlike Unity, which runs them on a fixed timestep, zero or several times in a
			// frame.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (Invocation i in invokes.Where(i => i.at <= Time + 1e-5f).ToArray())
			{
				invokes.Remove(i);
				if (i.owner.destroyed) continue;
				object result;
				if (!Messages.Call(i.owner, i.method, null, false, true, out result))
					Debug.LogError("Trying to Invoke method: " + i.method + " couldn't be called.");
			}
			ResumeCoroutines(false);
			Each("LateUpdate");
			ResumeCoroutines(true);
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time + 1e-5f).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			KeysDown.Clear();
			if (pendingLevel >= 0) LoadPendingLevel();
		}

		/// <summary>Frames of deltaTime until the clock has moved on by seconds.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			float end = Time + seconds - 1e-4f;
			do Step(deltaTime); while (Time < end);
		}

		static void Each(string message)
		{
			foreach (Component c in components.ToArray())
				if (c.started && c.Live) Messages.Engine(c, message);
		}

		// ---- levels ----

		internal static void RequestLevel(int level) { pendingLevel = level; }

		static void LoadPendingLevel()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentValue == null && !go.keepOnLoad) DestroyNow(go);
			Physics.Clear();
			Application.Loaded(level);
			LoadedLevels.Add(level);
			Build(() => { if (SceneBuilder != null) SceneBuilder(level); });
			foreach (Component c in components.ToArray())
				if (c.Live) Messages.Engine(c, "OnLevelWasLoaded", level, true);
		}

		// ---- records ----

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Logs.Add("Exception: " + e);
		}
	}
}
