// Plain stand-in of the Unity engine for running the game's scripts on .NET: objects, game objects, components, scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static long next;
		internal long id = ++next;
		internal bool dead;
		string nm = "";
		public virtual string name { get => nm; set => nm = value; }
		internal Object Copy() { var c = (Object)MemberwiseClone(); c.id = ++next; return c; }
		// Unity's null: a destroyed object equals null and converts to false.
		public static implicit operator bool(Object o) => (object)o != null && !o.dead;
		public static bool operator ==(Object a, Object b) { bool la = a, lb = b; return !la || !lb ? la == lb : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
		public override int GetHashCode() => id.GetHashCode();
		public override string ToString() => dead ? "null" : name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			if (g) g.transform.root.gameObject.kept = true;
		}
		public static Object[] FindObjectsOfType(Type type) => typeof(GameObject).IsAssignableFrom(type)
			? Engine.Live().Where(g => g.activeInHierarchy).ToArray()
			: Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, kept;
		/// <summary>
		/// Any string is accepted here. Unity throws when a tag is set that is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, components.Any(t => typeof(RectTransform).IsAssignableFrom(t)) ? new RectTransform() : new Transform())
		{
			foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, Transform t)
		{
			this.name = name; transform = t; t.go = this; comps.Add(t);
			Engine.objects.Add(this);
		}
		public bool activeSelf => self;
		public bool activeInHierarchy => !dead && !asset && self && (transform.p == null || transform.p.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) Engine.Activation(this, !was);
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (Engine.NeedsRect(t) && !(transform is RectTransform)) transform.Upgrade();
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this; comps.Add(c);
			Engine.Added(c);
			return c;
		}
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInParent<T>() { for (var t = transform; t != null; t = t.p) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default; }
		internal static void Walk(GameObject g, Func<GameObject, bool> f) { if (f(g)) foreach (var k in g.transform.kids.ToArray()) Walk(k.gameObject, f); }
		public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);
		public static GameObject Find(string name)
		{
			if (!name.Contains("/")) return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			var ps = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (var g in Engine.Live()) if (g.transform.p == null && g.name == ps[0]) { var t = g.transform.Find(ps[1]); if (t && t.gameObject.activeInHierarchy) return t.gameObject; }
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && m.woke && go.activeInHierarchy) Engine.Msg(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool woke, began;
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.b == this && i.m == methodName);
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
