// Small working replacement for the iTween tween plug-in: each tween is an iTween component on the
// tweened object while it runs (removed when done) and advances in Update with Time.deltaTime.
// A tween that starts stops the running tweens of the same kind (move, scale, ...) on its object.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Supports seven ease types and two loop types, fewer than iTween. Every tween advances on
/// Time.deltaTime. Unlike iTween, the "speed", "ignoretimescale", "oncomplete" and "onstart"
/// arguments are ignored, so only "time" sets a duration and no completion message is sent.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInOutQuad, easeOutExpo, easeInOutExpo, easeInBack, easeOutBack }
	public enum LoopType { none, pingPong }

	string kind;
	float time, delay, elapsed;
	EaseType ease;
	LoopType loop;
	bool running, reverse, dead;
	Func<Action<float>> begin;
	Action<float> apply;

	/// <summary>
	/// With an odd number of arguments this stub drops the last one, unlike iTween, which logs an
	/// error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, 0); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, 1); }
	public static void ScaleTo(GameObject target, Hashtable args) { Scale(target, args, 0); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Scale(target, args, 1); }
	public static void RotateTo(GameObject target, Hashtable args) { Rotate(target, args, 0); }
	public static void RotateBy(GameObject target, Hashtable args) { Rotate(target, args, 2); }
	public static void FadeTo(GameObject target, Hashtable args) { Fade(target, args, 0); }
	public static void FadeFrom(GameObject target, Hashtable args) { Fade(target, args, 1); }

	/// <summary>Calls "onupdate" on the object with the value going from "from" to "to".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = Args(args);
		string method = (string)args["onupdate"];
		float from = F(args["from"]), to = F(args["to"]);
		Launch(target, args, "value", () => p => target.SendMessage(method, from + (to - from) * p));
	}

	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		target.transform.position = PointOnPath(Array.ConvertAll(path, t => t.position), percent);
	}

	/// <summary>Stops every tween on the object where it is.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.End();
	}

	static void Move(GameObject go, Hashtable h, int mode)
	{
		h = Args(h);
		Transform t = go.transform;
		bool local = Bool(h, "islocal");
		// Only a Vector3 "position" counts here. iTween also takes a Transform there, and a "path"
		// argument; this stub ignores both and applies the x/y/z keys to the current position.
		Tween(go, h, "move", mode, () => local ? t.localPosition : t.position,
			v => { if (local) t.localPosition = v; else t.position = v; },
			cur => Vec(h, h["position"] as Vector3? ?? cur), Lerp,
			(from, to) => { if (Bool(h, "orienttopath") && to != from) t.LookAt(local && t.parent ? t.parent.TransformPoint(to) : to); });
	}

	static void Scale(GameObject go, Hashtable h, int mode)
	{
		h = Args(h);
		Transform t = go.transform;
		Tween(go, h, "scale", mode, () => t.localScale, v => t.localScale = v, cur => Vec(h, h["scale"] as Vector3? ?? cur), Lerp, null);
	}

	// RotateTo turns the short way to the angles; RotateBy turns by x/y/z whole turns.
	static void Rotate(GameObject go, Hashtable h, int mode)
	{
		h = Args(h);
		Transform t = go.transform;
		bool local = Bool(h, "islocal");
		// iTween's RotateBy also takes an "amount" vector, and RotateTo a "rotation" vector or
		// Transform; this stub reads only the x/y/z keys for both.
		Tween(go, h, "rotate", mode, () => local ? t.localEulerAngles : t.eulerAngles,
			v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; },
			cur => mode == 2 ? cur + Vec(h, Vector3.zero) * 360f : Vec(h, cur),
			mode == 2 ? (Func<Vector3, Vector3, float, Vector3>)Lerp : (a, b, p) => a + new Vector3(Turn(b.x - a.x), Turn(b.y - a.y), Turn(b.z - a.z)) * p, null);
	}

	// Alpha of the object's Image, Text or renderer material colour ("alpha" or "a").
	static void Fade(GameObject go, Hashtable h, int mode)
	{
		h = Args(h);
		Tween(go, h, "fade", mode, () => new Vector3(GetColor(go).a, 0, 0),
			v => { Color c = GetColor(go); c.a = v.x; SetColor(go, c); },
			cur => new Vector3(F(h["alpha"] ?? h["a"]), 0, 0), Lerp, null);
	}

	static Color GetColor(GameObject go)
	{
		Image i = go.GetComponent<Image>();
		Text x = go.GetComponent<Text>();
		Renderer r = go.GetComponent<Renderer>();
		return i ? i.color : x ? x.color : r ? r.material.color : Color.white;
	}

	static void SetColor(GameObject go, Color c)
	{
		Image i = go.GetComponent<Image>();
		Text x = go.GetComponent<Text>();
		Renderer r = go.GetComponent<Renderer>();
		if (i) i.color = c;
		else if (x) x.color = c;
		else if (r) r.material.color = c;
	}

	// mode 0: from the value at the start to dest(value); 1: from dest(value), set at once, back to the
	// value; 2 (by): like 0, dest adds the amount.
	static void Tween(GameObject go, Hashtable h, string kind, int mode, Func<Vector3> get, Action<Vector3> set,
		Func<Vector3, Vector3> dest, Func<Vector3, Vector3, float, Vector3> lerp, Action<Vector3, Vector3> started)
	{
		if (mode == 1)
		{
			Vector3 to = get(), from = dest(to);
			set(from);
			Launch(go, h, kind, () => p => set(lerp(from, to, p)));
		}
		else
			Launch(go, h, kind, () =>
			{
				Vector3 from = get(), to = dest(from);
				if (started != null)
					started(from, to);
				return p => set(lerp(from, to, p));
			});
	}

	static void Launch(GameObject go, Hashtable h, string kind, Func<Action<float>> begin)
	{
		iTween t = go.AddComponent<iTween>();
		t.kind = kind;
		t.begin = begin;
		t.time = h.ContainsKey("time") ? F(h["time"]) : 1f;
		t.delay = h.ContainsKey("delay") ? F(h["delay"]) : 0f;
		object e = h["easetype"], l = h["looptype"];
		t.ease = e == null ? EaseType.easeOutExpo : (EaseType)e;
		t.loop = l == null ? LoopType.none : (LoopType)l;
		if (t.time <= 0f && t.delay <= 0f)
		{
			t.Begin();
			t.Step();
		}
	}

	void Begin()
	{
		foreach (iTween o in GetComponents<iTween>())
			if (o != this && o.running && o.kind == kind)
				o.End();
		running = true;
		apply = begin();
	}

	void Update()
	{
		if (dead)
			return;
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0f)
				return;
			Begin();
			elapsed = -delay;
		}
		else
			elapsed += Time.deltaTime;
		Step();
	}

	void Step()
	{
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		apply(Ease(ease, reverse ? 1f - p : p));
		if (p < 1f)
			return;
		if (loop != LoopType.none)
		{
			elapsed = 0f;
			reverse = !reverse;
			return;
		}
		End();
	}

	void End()
	{
		dead = true;
		Destroy(this);
	}

	static float Ease(EaseType e, float t)
	{
		const float c1 = 1.70158f, c3 = c1 + 1f;
		if (t <= 0f || t >= 1f)
			return t;
		switch (e)
		{
			case EaseType.spring: return 1f - MathF.Exp(-6f * t) * MathF.Cos(3f * MathF.PI * t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeOutExpo: return 1f - MathF.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo: return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : 1f - MathF.Pow(2f, 10f - 20f * t) / 2f;
			case EaseType.easeInBack: return t * t * (c3 * t - c1);
			case EaseType.easeOutBack: t -= 1f; return 1f + t * t * (c3 * t + c1);
			default: return t;
		}
	}

	// Catmull-Rom curve through the points, the percent spread evenly over the segments.
	static Vector3 PointOnPath(Vector3[] p, float percent)
	{
		int n = p.Length - 1;
		if (n < 1)
			return p[0];
		float u = Mathf.Clamp01(percent) * n;
		int i = Mathf.Min((int)u, n - 1);
		u -= i;
		Vector3 a = i > 0 ? p[i - 1] : p[0] * 2f - p[1], b = p[i], c = p[i + 1], d = i + 2 <= n ? p[i + 2] : p[n] * 2f - p[n - 1];
		return (b * 2f + (c - a) * u + (a * 2f - b * 5f + c * 4f - d) * (u * u) + (b * 3f - a - c * 3f + d) * (u * u * u)) * 0.5f;
	}

	static Hashtable Args(Hashtable h) { return new Hashtable(h, StringComparer.OrdinalIgnoreCase); }
	static float F(object o) { return Convert.ToSingle(o); }
	static bool Bool(Hashtable h, string key) { return h[key] is bool && (bool)h[key]; }
	static float Turn(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }
	static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }

	// v with the x, y, z the args give
	static Vector3 Vec(Hashtable h, Vector3 v)
	{
		if (h.ContainsKey("x")) v.x = F(h["x"]);
		if (h.ContainsKey("y")) v.y = F(h["y"]);
		if (h.ContainsKey("z")) v.z = F(h["z"]);
		return v;
	}
}
