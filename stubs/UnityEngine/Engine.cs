// Stand-in for the Unity engine's player loop. The members marked HOST are the hooks a host
// program (or a test) uses to do the engine's part: register scenes, run frames, release keys,
// start from an empty world. Physics, animation and rendering are not rebuilt: the host delivers
// their messages with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		private class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<Object> _toDestroy = new List<Object>();
		private static readonly List<PendingInvoke> _invokes = new List<PendingInvoke>();
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		private static readonly List<(string name, Action builder)> _scenes = new List<(string, Action)>();
		private static int _pendingScene = -1;
		private static double _scaledTime;

		internal static int activeScene = -1;
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		internal static bool IsLoading { get; private set; }

		/// <summary>HOST: set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>HOST: registers a scene by name, in build order, with the builder that creates its objects.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			_scenes.Add((name, builder));
		}

		/// <summary>HOST: Input.GetKeyUp(key) is true during the next frame.</summary>
		public static void ReleaseKey(KeyCode key)
		{
			keysUp.Add(key);
		}

		/// <summary>HOST: PlayerPrefs are read from this file when first used and written to it at each set.</summary>
		public static void KeepPlayerPrefsIn(string file)
		{
			PlayerPrefs.file = file;
			PlayerPrefs.loaded = false;
		}

		/// <summary>HOST: every object, scene, invoke, pref and setting gone, prefs in memory; time scale 1.</summary>
		public static void Reset()
		{
			foreach (GameObject go in _objects) MarkDestroyed(go);
			_objects.Clear();
			_toDestroy.Clear();
			_invokes.Clear();
			_scenes.Clear();
			keysUp.Clear();
			PlayerPrefs.prefs.Clear();
			PlayerPrefs.file = null;
			_pendingScene = -1;
			activeScene = -1;
			_scaledTime = 0;
			Time.timeScale = 1f;
			QuitRequested = false;
		}

		/// <summary>HOST: the objects of the world, in creation order.</summary>
		public static IEnumerable<GameObject> Objects
		{
			get { return _objects.Where(g => !g._destroyed).ToArray(); }
		}

		/// <summary>HOST: frames for a span of game time at 1/60 s each.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		/// <summary>HOST: one frame: due invokes, Start, FixedUpdate, Update, destruction, scene loads.</summary>
		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			_scaledTime += Time.deltaTime;

			foreach (PendingInvoke invoke in _invokes.Where(i => i.due <= _scaledTime + 1e-6).OrderBy(i => i.due).ToArray())
			{
				if (!_invokes.Contains(invoke)) continue;
				if (invoke.repeat > 0f) invoke.due += invoke.repeat;
				else _invokes.Remove(invoke);
				Call(invoke.target, invoke.method, null);
			}

			MonoBehaviour[] behaviours = Running().ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b._started))
			{
				if (!IsRunning(b)) continue;
				b._started = true;
				Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in behaviours) if (IsRunning(b) && b._started) Call(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in behaviours) if (IsRunning(b) && b._started) Call(b, "Update", null);
			keysUp.Clear();

			EndOfFrame();
		}

		private static IEnumerable<MonoBehaviour> Running()
		{
			return _objects.ToArray().SelectMany(g => g._components.ToArray()).OfType<MonoBehaviour>().Where(IsRunning);
		}

		private static bool IsRunning(MonoBehaviour b)
		{
			return b._awoken && b._enabled && !b._destroyed && !b._destroyPending && !b.gameObject._destroyPending && b.gameObject.activeInHierarchy;
		}

		private static void EndOfFrame()
		{
			while (_toDestroy.Count > 0)
			{
				Object[] batch = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (Object obj in batch) DestroyNow(obj);
			}
			if (_pendingScene < 0) return;

			int index = _pendingScene;
			_pendingScene = -1;
			foreach (GameObject go in _objects.ToArray())
			{
				if (!go._destroyed && !Root(go)._keepOnLoad) DestroyNow(go);
			}
			activeScene = index;
			int first = _objects.Count;
			IsLoading = true;
			try
			{
				_scenes[index].builder();
			}
			finally
			{
				IsLoading = false;
			}
			foreach (GameObject go in _objects.Skip(first).ToArray())
			{
				if (go.activeInHierarchy) foreach (Component c in go._components.ToArray()) Wake(c);
			}
		}

		internal static GameObject Root(GameObject go)
		{
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			return go;
		}

		internal static void Register(GameObject go)
		{
			_objects.Add(go);
		}

		internal static void LoadScene(string name)
		{
			int index = _scenes.FindIndex(s => s.name == name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build.");
			_pendingScene = index;
		}

		internal static void LoadScene(int index)
		{
			_pendingScene = index;
		}

		internal static string SceneName(int index)
		{
			return index >= 0 && index < _scenes.Count ? _scenes[index].name : string.Empty;
		}

		/// <summary>Awake once, then OnEnable when enabled.</summary>
		internal static void Wake(Component c)
		{
			if (c._awoken || c._destroyed) return;
			c._awoken = true;
			Call(c, "Awake", null);
			if (c is Behaviour b && b._enabled && c.gameObject.activeInHierarchy && !c._destroyed) Call(c, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (active)
			{
				if (IsLoading) return;
				foreach (Component c in go._components.ToArray())
				{
					if (!c._awoken) Wake(c);
					else if (c is Behaviour b && b._enabled) Call(c, "OnEnable", null);
				}
			}
			else
			{
				foreach (Component c in go._components.ToArray())
				{
					if (c._awoken && c is Behaviour b && b._enabled) Call(c, "OnDisable", null);
				}
			}
			foreach (GameObject child in _objects.Where(g => g.transform.parent == go.transform && g.activeSelf).ToArray())
			{
				ActivationChanged(child, active);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj == null) return;
			obj._destroyPending = true;
			_toDestroy.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject child in _objects.Where(g => g.transform.parent == go.transform).ToArray()) DestroyNow(child);
				bool active = go.activeInHierarchy;
				foreach (Component c in go._components.ToArray())
				{
					if (active && c._awoken && c is Behaviour b && b._enabled) Call(c, "OnDisable", null);
				}
				MarkDestroyed(go);
				_objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c.gameObject.activeInHierarchy && c._awoken && c is Behaviour b && b._enabled) Call(c, "OnDisable", null);
				c._destroyed = true;
				c.gameObject._components.Remove(c);
				CancelInvokes(c as MonoBehaviour, null);
			}
		}

		private static void MarkDestroyed(GameObject go)
		{
			go._destroyed = true;
			foreach (Component c in go._components)
			{
				c._destroyed = true;
				CancelInvokes(c as MonoBehaviour, null);
			}
		}

		internal static IEnumerable<T> FindAll<T>()
		{
			return _objects.ToArray().Where(g => !g._destroyed && g.activeInHierarchy).SelectMany(g => g._components.Where(c => !c._destroyed)).OfType<T>();
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			_invokes.Add(new PendingInvoke { target = target, method = method, due = _scaledTime + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			if (ReferenceEquals(target, null)) return;
			_invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
		}

		/// <summary>
		/// Calls the method of that name, at any access level, found first on the most derived type;
		/// an exception is logged and the frame goes on, as in Unity.
		/// </summary>
		internal static void Call(Component target, string name, object value)
		{
			if (!(target is MonoBehaviour)) return;
			Type type = target.GetType();
			if (!_methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				_methods[(type, name)] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("Exception in " + type.Name + "." + name + ": " + e.InnerException);
			}
		}
	}
}
