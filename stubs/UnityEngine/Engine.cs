// Stand-in for the Unity engine's player loop: scenes, messages, coroutines and destruction.
// EngineHost is not Unity's: it is what the example host and the tests use to play the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static readonly HashSet<string> ButtonsDown = new HashSet<string>(), ButtonsUp = new HashSet<string>();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static Touch[] Touches = new Touch[0];

		/// <summary>Every object of the current scene, active or not, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return Engine.objects; } }

		/// <summary>Registers the builder of a scene; the first one registered is scene 0.</summary>
		public static void AddScene(string name, Action build) { Engine.scenes.Add(name); Engine.builders[name] = build; }

		/// <summary>A game object outside the scene, which only Instantiate copies into it.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>Plays one frame of dt seconds; the input set before it holds for this frame only.</summary>
		public static void Frame(float dt)
		{
			Engine.frame++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			for (bool any = true; any;) {
				any = false;
				foreach (var b in Engine.Live().Where(b => !b.started)) {
					any = b.started = true;
					Engine.Call(b, "Start", null);
				}
			}
			// FixedUpdate runs exactly once per frame, whatever dt is; Unity runs it zero or more
			// times a frame to keep a fixed physics step.
			Engine.Each("FixedUpdate");
			Engine.Each("Update");
			Engine.Resume(false);
			Engine.Each("OnGUI");
			Engine.Resume(true);
			foreach (var d in Engine.destroyQueue.ToArray())
				if (d.at <= Time.time && Engine.destroyQueue.Remove(d)) Engine.Kill(d.obj);
			if (Engine.pendingLoad != null) Engine.Load();
			ButtonsDown.Clear();
			ButtonsUp.Clear();
			KeysDown.Clear();
			Touches = new Touch[0];
		}

		/// <summary>Quits as the player does: OnApplicationQuit, then every object is destroyed.</summary>
		public static void Quit()
		{
			foreach (var b in Engine.objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken))
				Engine.Call(b, "OnApplicationQuit", null);
			while (Engine.objects.Count > 0) Engine.Kill(Engine.objects[0]);
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<string> scenes = new List<string>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingLoad;
		internal static bool building;
		internal static int frame;

		internal static IEnumerable<Behaviour> Live()
		{
			return objects.ToArray().SelectMany(g => g.components.OfType<Behaviour>().ToArray()).Where(b => b.live && !b.destroyed);
		}

		internal static void Each(string message)
		{
			foreach (var b in Live().Where(b => b.started)) Call(b, message, null);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			var ps = m.GetParameters();
			if (ps.Length == 0) return null;
			var t = ps[0].ParameterType;
			return new[] { value == null || t.IsInstanceOfType(value) ? value : Convert.ChangeType(value, t) };
		}

		/// <summary>Calls a message on a behaviour, whatever its access; an IEnumerator result starts as a coroutine.</summary>
		internal static bool Call(Behaviour b, string message, object value)
		{
			var m = Method(b.GetType(), message);
			if (m == null) return false;
			try {
				if (m.Invoke(b, Args(m, value)) is IEnumerator e && b is MonoBehaviour mb) Start(mb, e, null);
			} catch (TargetInvocationException ex) {
				Debug.LogError(ex.InnerException);
			}
			return true;
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.isEnabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) {
				b.live = true;
				Call(b, "OnEnable", null);
			}
		}

		internal static void Sleep(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable", null);
		}

		internal static void Activate(GameObject g, bool on)
		{
			foreach (var b in g.components.OfType<Behaviour>().ToArray()) {
				if (on) Wake(b);
				else Sleep(b);
			}
			if (!on) routines.RemoveAll(r => r.owner.gameObject == g);
			foreach (var t in g.transform.children.ToArray())
				if (t.gameObject.active) Activate(t.gameObject, on);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frame;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception ex) {
				Debug.LogError(ex);
				more = false;
			}
			if (!more) {
				routines.Remove(c);
				return;
			}
			// Only WaitForEndOfFrame and WaitForSeconds are told apart here. Any other yielded
			// value waits just one frame, including a nested Coroutine and WaitForFixedUpdate; in
			// Unity, a nested Coroutine waits until it finishes, and WaitForFixedUpdate waits for
			// the next FixedUpdate.
			c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
			c.until = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0f);
		}

		internal static void Resume(bool endOfFrame)
		{
			foreach (var c in routines.ToArray())
				if (routines.Contains(c) && c.endOfFrame == endOfFrame && (endOfFrame || (c.frame < frame && Time.time >= c.until)))
					Step(c);
		}

		internal static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(map.Count == 0 ? src.name + "(Clone)" : src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.components.Where(c => !(c is Transform))) {
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var t in src.transform.children) Copy(t.gameObject, map);
			return g;
		}

		/// <summary>A copied field's value: references into the copied hierarchy point at the copies.</summary>
		internal static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
			if (v is Array a) {
				var b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}

		internal static void LeaveScene(GameObject g)
		{
			g.inScene = false;
			objects.Remove(g);
			foreach (var t in g.transform.children) LeaveScene(t.gameObject);
		}

		internal static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
				foreach (var c in g.components.ToArray()) Kill(c);
				if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
				objects.Remove(g);
			} else if (o is Component c) {
				if (c is Behaviour b && b.awoken) {
					Sleep(b);
					Call(b, "OnDestroy", null);
				}
				routines.RemoveAll(r => r.owner == c);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Load()
		{
			string name = pendingLoad;
			pendingLoad = null;
			while (objects.Count > 0) Kill(objects[0]);
			destroyQueue.Clear();
			routines.Clear();
			Application.loadedLevelName = name;
			building = true;
			try {
				builders[name]();
			} finally {
				building = false;
			}
			foreach (var g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (var b in g.components.OfType<Behaviour>().ToArray()) Wake(b);
		}
	}
}
