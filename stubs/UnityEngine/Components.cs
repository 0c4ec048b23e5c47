// Plain stand-in of the Unity engine for running the game's scripts on .NET: physics by boxes, camera, rendering,
// sound, images, canvases, WWW and Android native calls (printed, never made).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		internal virtual Vector3 Center => Vector3.zero;
		internal virtual Vector3 Size => Vector3.one;
		// The collider's world box: axis-aligned, from its centre and size with the transform's position and lossy scale.
		internal void Box(out Vector3 min, out Vector3 max)
		{
			var c = transform.TransformPoint(Center);
			var s = Vector3.Scale(Size, transform.lossyScale);
			var h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = c - h; max = c + h;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center => center;
		internal override Vector3 Size => size;
	}
	/// <summary>A body only joins its colliders (no gravity, no forces); its object hears their messages too.</summary>
	public class Rigidbody : Component { }

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
	}
	public struct RaycastHit
	{
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();
		static Collider[] Live() => Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToArray();
		internal static void Reset() => touching.Clear();
		// Each frame: collider boxes that start, keep or stop overlapping send the trigger
		// messages (either is a trigger) or else the collision messages, to both objects and their bodies' objects.
		internal static void Step()
		{
			var cs = Live();
			var min = new Vector3[cs.Length]; var max = new Vector3[cs.Length]; var rb = new Rigidbody[cs.Length];
			for (int i = 0; i < cs.Length; i++) { cs[i].Box(out min[i], out max[i]); rb[i] = cs[i].attachedRigidbody; }
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
				{
					Collider a = cs[i], b = cs[j];
					if (a.go == b.go) continue;
					if (rb[i] != null && rb[i] == rb[j]) continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
					now[a.id < b.id ? (a, b) : (b, a)] = a.isTrigger || b.isTrigger;
				}
			var was = touching; touching = now;
			foreach (var kv in now) Contact(kv.Key.Item1, kv.Key.Item2, kv.Value, was.ContainsKey(kv.Key) ? "Stay" : "Enter");
			foreach (var kv in was) if (!now.ContainsKey(kv.Key) && cs.Contains(kv.Key.Item1) && cs.Contains(kv.Key.Item2)) Contact(kv.Key.Item1, kv.Key.Item2, kv.Value, "Exit");
		}
		static void Contact(Collider a, Collider b, bool trigger, string phase)
		{
			if (trigger) { Tell(a, "OnTrigger" + phase, b); Tell(b, "OnTrigger" + phase, a); }
			else { Tell(a, "OnCollision" + phase, new Collision { collider = b }); Tell(b, "OnCollision" + phase, new Collision { collider = a }); }
		}
		static void Tell(Collider c, string msg, object arg)
		{
			if (!c) return;
			foreach (var m in c.go.GetComponents<MonoBehaviour>()) if (m) Engine.Msg(m, msg, arg);
			var rb = c.attachedRigidbody;
			if (rb && rb.go != c.go) foreach (var m in rb.go.GetComponents<MonoBehaviour>()) if (m) Engine.Msg(m, msg, arg);
		}
		// Rays against the collider boxes (slab test); the nearest hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit(); bool hit = false;
			foreach (var c in Live())
			{
				c.Box(out var mn, out var mx);
				float t0 = 0, t1 = float.PositiveInfinity;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					float o = ray.origin[k], d = ray.direction[k];
					if (Math.Abs(d) < 1e-8f) { miss = o < mn[k] || o > mx[k]; continue; }
					float a = (mn[k] - o) / d, b = (mx[k] - o) / d;
					if (a > b) { var s = a; a = b; b = s; }
					t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
					miss = t0 > t1;
				}
				if (!miss && (!hit || t0 < hitInfo.distance)) { hit = true; hitInfo = new RaycastHit { collider = c, distance = t0 }; }
			}
			return hit;
		}
	}

	/// <summary>A plain orthographic camera: the screen centre is the camera's position, one world unit is
	/// Screen.height / (2 * orthographicSize) pixels along its right and up, and rays go along its forward.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Camera>()).FirstOrDefault(c => c.enabled);
		float K => 2 * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.right * ((p.x - Screen.width / 2f) * K) + transform.up * ((p.y - Screen.height / 2f) * K) + transform.forward * p.z;
		public Vector3 WorldToScreenPoint(Vector3 v)
		{
			var d = v - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right) / K + Screen.width / 2f, Vector3.Dot(d, transform.up) / K + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
	}

	public class Material : Object { public Color color = Color.white; }
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material => mat ??= new Material();
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour { }

	/// <summary>Sounds are not heard here: playing marks the source as playing until it is stopped.</summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Images are not decoded: the size comes from the PNG or JPEG header.
		public bool LoadImage(byte[] data)
		{
			var b = data;
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') { width = Be(b, 16); height = Be(b, 20); return true; }
			if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
				for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
					if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) { height = b[i + 5] << 8 | b[i + 6]; width = b[i + 7] << 8 | b[i + 8]; return true; }
			return false;
		}
		static int Be(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	public class TextMesh : Component { public string text = ""; }
	public class GUIText : Behaviour { public string text = ""; }
	public class GUITexture : Behaviour { }
	public class Canvas : Behaviour { }

	/// <summary>Reads file URLs and plain paths (relative ones from the program's folder); http(s) is really requested
	/// with a short timeout, and a failure sets error. The request completes when it is made.</summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
		readonly byte[] bytes;
		public string error { get; }
		public bool isDone => true;
		public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
		public Texture2D texture { get { if (bytes == null) return null; var t = new Texture2D(8, 8); t.LoadImage(bytes); return t; } }
		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
				{
					var r = http.GetAsync(url).GetAwaiter().GetResult();
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				else
				{
					var path = Uri.UnescapeDataString(url.StartsWith("file://") ? url.Substring(7) : url);
					bytes = File.ReadAllBytes(Path.IsPathRooted(path) ? path : Path.Combine(AppContext.BaseDirectory, path));
				}
			}
			catch (Exception e) { bytes = null; error = e.GetBaseException().Message; }
		}
		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
	}

	/// <summary>Android native calls are not made here: each is printed and logged, and returns its type's default.</summary>
	public class AndroidJavaClass
	{
		readonly string cls;
		public AndroidJavaClass(string className) { cls = className; }
		public void CallStatic(string methodName, params object[] args) => Debug.Print("Android: " + cls + "." + methodName + "(" + string.Join(", ", args) + ")");
		public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default; }
	}
}
