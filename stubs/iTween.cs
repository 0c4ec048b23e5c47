// Small working replacement for the iTween tween plug-in: each tween is an iTween component on the
// tweened object while it runs (removed when done) and advances in Update with Time.deltaTime.
// A tween that starts stops the running tweens of the same kind (move, scale, ...) on its object.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInExpo, easeOutExpo, easeInOutExpo, easeInBack, easeOutBack, easeInOutBack, easeInOutSine }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	EaseType ease;
	LoopType loop;
	bool running, reverse, dead;
	Func<Action<float>> begin;
	Action<float> apply;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, 0); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, 1); }
	public static void MoveBy(GameObject target, Hashtable args) { Move(target, args, 2); }
	public static void ScaleTo(GameObject target, Hashtable args) { Scale(target, args, 0); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Scale(target, args, 1); }
	public static void RotateTo(GameObject target, Hashtable args) { Rotate(target, args, 0); }
	public static void RotateBy(GameObject target, Hashtable args) { Rotate(target, args, 2); }
	public static void FadeTo(GameObject target, Hashtable args) { Fade(target, args, 0); }
	public static void FadeFrom(GameObject target, Hashtable args) { Fade(target, args, 1); }

	/// <summary>Calls "onupdate" on "onupdatetarget" (or the object) with the value going from "from" to "to" (float or Vector3).</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = Args(args);
		GameObject receiver = args["onupdatetarget"] as GameObject ?? target;
		string method = (string)args["onupdate"];
		object from = args["from"], to = args["to"];
		Launch(target, args, "value", () => p =>
		{
			object v = from is Vector3 ? (object)Lerp((Vector3)from, (Vector3)to, p) : F(from) + (F(to) - F(from)) * p;
			if (method != null)
				receiver.SendMessage(method, v);
		});
	}

	public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = PointOnPath(path, percent); }
	public static void PutOnPath(Transform target, Vector3[] path, float percent) { target.position = PointOnPath(path, percent); }
	public static void PutOnPath(GameObject target, Transform[] path, float percent) { PutOnPath(target.transform, path, percent); }
	public static void PutOnPath(Transform target, Transform[] path, float percent)
	{
		target.position = PointOnPath(Array.ConvertAll(path, t => t.position), percent);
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
		Tween(go, h, "move", mode, () => local ? t.localPosition : t.position,
			v => { if (local) t.localPosition = v; else t.position = v; },
			cur => mode == 2 ? cur + Vec(h, "amount", Vector3.zero) : Vec(h, "position", cur), Lerp,
			(from, to) => { if (Bool(h, "orienttopath") && to != from) t.LookAt(local && t.parent ? t.parent.TransformPoint(to) : to); });
	}

	static void Scale(GameObject go, Hashtable h, int mode)
	{
		h = Args(h);
		Transform t = go.transform;
		Tween(go, h, "scale", mode, () => t.localScale, v => t.localScale = v, cur => Vec(h, "scale", cur), Lerp, null);
	}

	// RotateTo turns the short way to the angles; RotateBy turns by "amount" (x/y/z) whole turns.
	static void Rotate(GameObject go, Hashtable h, int mode)
	{
		h = Args(h);
		Transform t = go.transform;
		bool local = Bool(h, "islocal");
		Tween(go, h, "rotate", mode, () => local ? t.localEulerAngles : t.eulerAngles,
			v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; },
			cur => mode == 2 ? cur + Vec(h, "amount", Vector3.zero) * 360f : Vec(h, "rotation", cur),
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
	// value; 2 (by): like 0 with dest adding the amount.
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
		t.args = h;
		t.begin = begin;
		t.time = h.ContainsKey("time") ? F(h["time"]) : 1f;
		t.delay = h.ContainsKey("delay") ? F(h["delay"]) : 0f;
		object e = h["easetype"], l = h["looptype"];
		t.ease = e == null ? EaseType.easeOutExpo : e is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)e, true) : (EaseType)e;
		t.loop = l == null ? LoopType.none : l is string ? (LoopType)Enum.Parse(typeof(LoopType), (string)l, true) : (LoopType)l;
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
			reverse = loop == LoopType.pingPong && !reverse;
			return;
		}
		End();
		string method = args["oncomplete"] as string;
		if (method != null)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			if (args["oncompleteparams"] != null)
				receiver.SendMessage(method, args["oncompleteparams"]);
			else
				receiver.SendMessage(method);
		}
	}

	void End()
	{
		dead = true;
		Destroy(this);
	}

	static float Ease(EaseType e, float t)
	{
		const float c1 = 1.70158f, c3 = c1 + 1f, c2 = c1 * 1.525f;
		if (t <= 0f || t >= 1f)
			return t;
		switch (e)
		{
			case EaseType.linear: return t;
			case EaseType.spring: return 1f - MathF.Exp(-6f * t) * MathF.Cos(3f * MathF.PI * t);
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - MathF.Pow(1f - t, 3f);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - MathF.Pow(2f - 2f * t, 3f) / 2f;
			case EaseType.easeInExpo: return MathF.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo: return 1f - MathF.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo: return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : 1f - MathF.Pow(2f, 10f - 20f * t) / 2f;
			case EaseType.easeInBack: return t * t * (c3 * t - c1);
			case EaseType.easeOutBack: t -= 1f; return 1f + t * t * (c3 * t + c1);
			case EaseType.easeInOutBack: return t < 0.5f ? 2f * t * t * ((c2 + 1f) * 2f * t - c2) : 1f + 2f * (t - 1f) * (t - 1f) * ((c2 + 1f) * 2f * (t - 1f) + c2);
			default: return t * t * (3f - 2f * t);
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

	static Vector3 Vec(Hashtable h, string whole, Vector3 v)
	{
		if (h[whole] is Vector3)
			v = (Vector3)h[whole];
		if (h.ContainsKey("x")) v.x = F(h["x"]);
		if (h.ContainsKey("y")) v.y = F(h["y"]);
		if (h.ContainsKey("z")) v.z = F(h["z"]);
		return v;
	}
}
