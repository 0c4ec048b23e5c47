// Plain stand-in of the Unity engine for running the game's scripts on .NET: the frame loop, messages, invokes,
// coroutines, cloning, destruction and scenes that the host (start and tests) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static int depth, frame;
		internal static bool building;
		internal static string scene = "", pending;
		internal class Inv { public MonoBehaviour b; public string m; public float at; }

		internal static IEnumerable<GameObject> Live() => objects.ToArray();
		internal static bool NeedsRect(Type t) => t.Namespace == "UnityEngine.UI" || t == typeof(Canvas);

		// Script methods by name (private ones too), in the script's own classes; one argument if given.
		static MethodInfo Method(Type t, string name, bool withArg)
		{
			var key = (t, name, withArg);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var k = t; k != null && m == null && !(k.Namespace ?? "").StartsWith("UnityEngine"); k = k.BaseType)
			{
				var ms = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Count(p => !p.HasDefaultValue) <= 1).ToArray();
				m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			return methods[key] = m;
		}
		internal static object Call(MonoBehaviour b, string name, object arg, bool withArg)
		{
			var m = Method(b.GetType(), name, withArg);
			if (m == null) return null;
			var ps = m.GetParameters();
			var a = ps.Select((p, i) => i == 0 && arg != null ? arg : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
			try { return m.Invoke(b, a); }
			catch (TargetInvocationException x) { Debug.LogException(x.InnerException); return null; }
		}
		// An engine message: a returned IEnumerator runs as a coroutine (Start, OnTriggerEnter... may be coroutines).
		internal static void Msg(MonoBehaviour b, string name, object arg = null)
		{
			if (Method(b.GetType(), name, arg != null) == null) return;
			if (Call(b, name, arg, arg != null) is IEnumerator e) b.StartCoroutine(e);
		}
		internal static void Send(GameObject g, string name, object arg)
		{
			bool found = false;
			foreach (var x in g.activeInHierarchy ? g.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
				if (x && Method(x.GetType(), name, arg != null) != null) { found = true; Msg(x, name, arg); }
			if (!found) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Lifecycle.
		internal static void Added(Component c)
		{
			if (c is MonoBehaviour m && !building && c.go.activeInHierarchy) Wake(m);
		}
		static void Wake(MonoBehaviour m)
		{
			if (m.woke || !m) return;
			m.woke = true;
			Msg(m, "Awake");
			if (m && m.enabled && m.go.activeInHierarchy) Msg(m, "OnEnable");
		}
		internal static void Wake(GameObject g) => GameObject.Walk(g, x =>
		{
			if (!x.activeInHierarchy) return false;
			foreach (var m in x.comps.OfType<MonoBehaviour>().ToArray()) Wake(m);
			return true;
		});
		internal static void Activation(GameObject g, bool on) => GameObject.Walk(g, x =>
		{
			if (x != g && !x.self) return false;
			foreach (var m in x.comps.OfType<MonoBehaviour>().ToArray())
			{
				if (on && !m.woke) { if (!building) Wake(m); }
				else if (m.woke && m.enabled) Msg(m, on ? "OnEnable" : "OnDisable");
				if (!on) routines.ForEach(c => { if (c.owner == m) c.done = true; });
			}
			return true;
		});

		// Destruction: at the end of the frame, or at once between frames.
		internal static void Destroy(Object o)
		{
			if (!o) return;
			// Between frames (depth 0) the object is killed at once, unlike Unity, where Destroy
			// always waits until the current Update loop has ended; inside a frame it waits in
			// doomed until the Flush at the frame's end.
			if (depth == 0) Kill(o); else doomed.Add(o);
		}
		internal static void Kill(Object o)
		{
			if (!o) return;
			if (o is GameObject g) { g.transform.p?.kids.Remove(g.transform); Kill(g); }
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour m && m.woke) { if (m.enabled && c.go.activeInHierarchy) Msg(m, "OnDisable"); Msg(m, "OnDestroy"); }
				c.go.comps.Remove(c); c.dead = true;
			}
			else o.dead = true;
		}
		static void Kill(GameObject g)
		{
			bool act = g.activeInHierarchy;
			foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
				if (m.woke) { if (act && m.enabled) Msg(m, "OnDisable"); Msg(m, "OnDestroy"); }
			foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
			foreach (var c in g.comps) c.dead = true;
			g.dead = true;
			objects.Remove(g);
		}

		// Invokes and coroutines, in scaled time.
		internal static void Later(MonoBehaviour b, string m, float t)
		{
			if (Method(b.GetType(), m, false) == null) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + m + " couldn't be called.");
			else invokes.Add(new Inv { b = b, m = m, at = Time.time + t });
		}
		internal static Coroutine Start(MonoBehaviour b, IEnumerator it)
		{
			if (it == null) return null;
			if (!b.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = b, it = it };
			routines.Add(c);
			Resume(c);
			return c;
		}
		static void Resume(Coroutine c)
		{
			try { if (!c.it.MoveNext()) { c.done = true; return; } }
			catch (Exception e) { c.done = true; Debug.LogException(e); return; }
			var y = c.it.Current;
			c.frame = frame;
			if (y is IEnumerator e2) y = c.owner.StartCoroutine(e2);
			c.wait = y;
			if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
		}
		static bool Ready(Coroutine c)
		{
			if (c.frame >= frame) return false;
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.time >= c.until;
				case Coroutine n: return n.done;
				case AsyncOperation a: return a.isDone;
				case WWW w: return w.isDone;
				default: return true;
			}
		}

		// Cloning: the object with its children and components; references inside the clone point to the clone.
		internal static Object Clone(Object o)
		{
			var src = o as GameObject ?? ((Component)o).go;
			var map = new Dictionary<Object, Object>();
			var root = Copy(src, map);
			root.name = src.name + "(Clone)";
			foreach (var kv in map) if (kv.Key is Component c && !(c is Transform)) Fields(kv.Key, kv.Value, map);
			if (!building) Wake(root);
			return map[o];
		}
		static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, s.transform is RectTransform ? new RectTransform() : new Transform()) { tag = s.tag, self = s.self };
			g.transform.CopyFrom(s.transform);
			map[s] = g; map[s.transform] = g.transform;
			foreach (var sc in s.comps)
			{
				if (sc is Transform) continue;
				var c = (Component)sc.Copy();
				c.go = g;
				if (c is MonoBehaviour m) m.woke = m.began = false;
				g.comps.Add(c); map[sc] = c;
			}
			foreach (var k in s.transform.kids) { var t = Copy(k.go, map).transform; t.p = g.transform; g.transform.kids.Add(t); }
			return g;
		}
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static void Fields(object src, object dst, Dictionary<Object, Object> map)
		{
			object fresh = null;
			for (var t = dst.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Inst))
				{
					bool engine = (t.Namespace ?? "").StartsWith("UnityEngine");
					if (engine || Serialized(f)) f.SetValue(dst, Dup(f.GetValue(src), map));
					else f.SetValue(dst, f.GetValue(fresh ??= Activator.CreateInstance(dst.GetType(), true)));
				}
		}
		// Unity copies serialized fields only: public or [SerializeField], of a serializable type.
		static bool Serialized(FieldInfo f) => !f.IsInitOnly && (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))) && Kind(f.FieldType);
		static bool Kind(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| t.IsValueType && t.Namespace == "UnityEngine" || t.IsArray && Kind(t.GetElementType())
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Kind(t.GetGenericArguments()[0])
			|| t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Engine).Assembly;
		static object Dup(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var r) ? r : o;
				case Array a: { var n = (Array)a.Clone(); for (int i = 0; i < n.Length; i++) n.SetValue(Dup(a.GetValue(i), map), i); return n; }
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					{ var n = (IList)Activator.CreateInstance(v.GetType()); foreach (var e in l) n.Add(Dup(e, map)); return n; }
			}
			var t = v.GetType();
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Engine).Assembly)
			{
				var c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				for (var k = t; k != typeof(object); k = k.BaseType) foreach (var f in k.GetFields(Inst)) f.SetValue(c, Dup(f.GetValue(v), map));
				return c;
			}
			return v;
		}

		// Scenes: loading destroys what is not kept and builds the registered scene.
		internal static AsyncOperation Load(string name, bool async)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return null; }
			if (async) { var op = new AsyncOperation { scene = name }; loads.Add(op); return op; }
			pending = name;
			// Outside a frame the scene is built at once here, unlike Unity, whose LoadScene
			// finishes only in the next frame; inside a frame the build waits for the Flush at the
			// end of Step.
			if (depth == 0) Flush();
			return null;
		}
		static void Flush()
		{
			foreach (var d in doomed.ToArray()) { doomed.Remove(d); Kill(d); }
			while (pending != null)
			{
				var n = pending; pending = null;
				depth++;
				try
				{
					foreach (var g in Live()) if (g && g.transform.p == null && !g.kept) Kill(g);
					scene = n;
					Build(scenes[n]);
					foreach (var op in loads.Where(l => l.scene == n && l.started).ToArray()) { op.isDone = true; op.progress = 1; loads.Remove(op); }
				}
				finally { depth--; }
			}
		}
		// While a scene builder runs, Awake/OnEnable wait until it returns (as Unity deserializes a scene first).
		static void Build(Action a)
		{
			building = true;
			try { a(); }
			finally { building = false; }
			foreach (var g in Live()) if (g.transform.p == null) Wake(g);
		}

		// One frame.
		internal static void Step(float dt)
		{
			depth++;
			try
			{
				frame++;
				// smoothDeltaTime is only the scaled step here, with no smoothing, unlike Unity,
				// which smooths it over recent frames.
				Time.deltaTime = Time.smoothDeltaTime = dt * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (var m in Running()) if (!m.began) { m.began = true; Msg(m, "Start"); }
				// Physics runs exactly once a frame here, before Update, unlike Unity, whose
				// physics steps on a fixed timestep and may run zero or several times in one
				// frame.
				Physics.Step();
				Input.Step();
				foreach (var m in Running()) if (m.began) Msg(m, "Update");
				foreach (var i in invokes.ToArray())
				{
					if (i.at > Time.time || !invokes.Contains(i)) continue;
					invokes.Remove(i);
					if (i.b) Call(i.b, i.m, null, false);
				}
				foreach (var c in routines.ToArray())
				{
					if (!c.done && (!c.owner || !c.owner.go.activeInHierarchy)) c.done = true;
					if (!c.done && Ready(c)) Resume(c);
				}
				routines.RemoveAll(c => c.done);
				foreach (var m in Running()) if (m.began) Msg(m, "LateUpdate");
				foreach (var op in loads.ToArray())
				{
					op.started = true;
					// Loads advance by a fixed 0.3 a frame here, unlike Unity, whose progress
					// follows the real loading: 0.3, 0.6, then 0.9 on the third frame, when an
					// allowed load becomes pending if no other is and is built by that frame's
					// Flush.
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
					if (op.progress >= 0.9f && op.allowSceneActivation && pending == null) pending = op.scene;
				}
				Input.EndFrame();
			}
			finally { depth--; }
			Flush();
		}
		static IEnumerable<MonoBehaviour> Running() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray().Where(m => m && m.enabled && m.go.activeInHierarchy);

		internal static void Reset()
		{
			depth++;
			try { foreach (var g in Live()) if (g && g.transform.p == null) Kill(g); }
			finally { depth--; }
			objects.Clear(); invokes.Clear(); routines.Clear(); loads.Clear(); doomed.Clear();
			pending = null; scene = ""; frame = 0;
			Time.Reset(); PlayerPrefs.DeleteAll(); Input.Reset(); Physics.Reset();
			Host.Log.Clear();
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal IEnumerator it; internal object wait; internal float until; internal int frame; internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class AsyncOperation : YieldInstruction
	{
		internal string scene; internal bool started;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>What the host (the start and the tests) uses to drive the engine.</summary>
	public static class Host
	{
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static readonly List<Touch> Touches = new List<Touch>();
		public static Vector3 MousePosition;
		public static bool MouseHeld;
		public static readonly List<string> Log = new List<string>();
		public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;
		public static void Reset() => Engine.Reset();
		public static void Step(float dt = 1f / 60f) => Engine.Step(dt);
		public static void Run(float seconds) { for (int n = Frames(seconds); n > 0; n--) Engine.Step(1f / 60f); }
		// How many frames (at 60 a second) make that many seconds.
		public static int Frames(float seconds) => (int)Math.Ceiling(seconds * 60 - 0.001f);
		public static GameObject Prefab(GameObject go)
		{
			GameObject.Walk(go, g => { g.asset = true; Engine.objects.Remove(g); return true; });
			return go;
		}
		// The objects of that name that a player sees, as Screen() decides: active, under no disabled canvas. Null when no object has it.
		public static GameObject[] Shown(string name)
		{
			var all = Engine.Live().Where(g => g.name == name).ToArray();
			return all.Length == 0 ? null : all.Where(Seen).ToArray();
		}
		static bool Seen(GameObject g)
		{
			for (var t = g.transform; t != null; t = t.p) { var cv = t.gameObject.GetComponent<Canvas>(); if (cv != null && !cv.enabled) return false; }
			return g.activeInHierarchy;
		}
		public static string Screen()
		{
			var sb = new System.Text.StringBuilder();
			foreach (var g in Engine.Live()) if (g.transform.p == null) Show(g, 0, sb);
			return sb.ToString();
		}
		static void Show(GameObject g, int indent, System.Text.StringBuilder sb)
		{
			if (!Seen(g)) return;
			var parts = new List<string>();
			foreach (var c in g.comps)
				switch (c)
				{
					case UI.Text t when t.enabled && !string.IsNullOrEmpty(t.text): parts.Add("\"" + t.text + "\"" + (t.color == Color.white ? "" : " in " + t.color)); break;
					case TextMesh t when !string.IsNullOrEmpty(t.text): parts.Add("\"" + t.text + "\""); break;
					case GUIText t when t.enabled && !string.IsNullOrEmpty(t.text): parts.Add("\"" + t.text + "\""); break;
					case UI.Image i when i.enabled: var s = i.overrideSprite ?? i.sprite; parts.Add("image" + (s ? " " + s.name : "") + (i.fillAmount < 1 ? " filled " + i.fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "")); break;
					case UI.Button b: parts.Add(b.enabled && b.interactable ? "button" : "button (disabled)"); break;
					case UI.Slider s2 when s2.enabled: parts.Add("slider " + s2.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)); break;
				}
			if (parts.Count > 0) { sb.Append(' ', indent * 2).Append(g.name).Append(": ").AppendLine(string.Join(", ", parts)); indent++; }
			foreach (var k in g.transform.kids.ToArray()) Show(k.gameObject, indent, sb);
		}
	}
}
