// The start: does the host's part. Builds the scenes, drives the frame loop and passes typed input on.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	const string Help = "click NAME | call OBJECT METHOD [ARG] | wait SECONDS | hold KEY SECONDS | touch NAME|X Y [NAME|X Y] SECONDS | slide NAME VALUE | move OBJECT X Y Z | look OBJECT | screen | help | quit";

	// What `call` reaches: the messages from the Android side and the methods the scenes bind that no
	// named button holds. Nothing else: purchases and sign-in answer only their services.
	static readonly string[] Bound = {
		"GameConfigs2015.onPromoCode", "GameConfigs2015.myreferrer", "GameConfigs2015.OnEmail", "GameConfigs2015.OnRateClicked",
		"GameConfigs2015.OnNoAdsMessageOkay", "GameConfigs2015.fbdone", "GameConfigs2015.setMoreGames", "GameConfigs2015.onMenuPageAdEvent",
		"ExitPageImage.AfterClick", "ExitPageImage.moregamesTarget", "ExitPageImage.showMoreGames", "ExitPageImage.Show", "ExitPageImage.Hide",
		"MenupageAnim.reversanim" };

	public static void Boot()
	{
		Host.Reset();
		Scenes.RegisterAll();
		Application.LoadLevel("Boot");
		Host.Step();
	}

	static void Main()
	{
		Boot();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Command(line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + (e.InnerException ?? e).Message);
			}
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Command(string[] w)
	{
		if (w.Length == 0)
			return;
		switch (w[0])
		{
		case "click":
			Click(w[1]);
			break;
		case "call":
			GameObject target = GameObject.Find(w[1]);
			if (target == null)
			{
				Console.WriteLine("! no object " + w[1]);
				return;
			}
			Call(target, w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
			break;
		case "wait":
			Host.Run(F(w[1]));
			break;
		case "hold":
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
			Host.Keys.Add(key);
			Host.Run(F(w[2]));
			Host.Keys.Remove(key);
			break;
		case "touch":
			// one finger, also the mouse, from one point to the other over the seconds
			int at = 1;
			Vector2 from = Where(w, ref at), to = at < w.Length - 1 ? Where(w, ref at) : from;
			int frames = Host.Frames(F(w[at]));
			Host.MouseHeld = true;
			for (int k = 0; k < frames; k++)
			{
				Touch t = new Touch();
				t.position = Vector3.Lerp(from, to, frames > 1 ? k / (frames - 1f) : 1f);
				Host.Touches.Clear();
				Host.Touches.Add(t);
				Host.MousePosition = t.position;
				Host.Step();
			}
			Host.Touches.Clear();
			Host.MouseHeld = false;
			break;
		case "slide":
			GameObject.Find(w[1]).GetComponent<Slider>().value = F(w[2]);
			break;
		case "move":
			GameObject.Find(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
			break;
		case "look":
			Transform o = GameObject.Find(w[1]).transform;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: at {1:0.##} {2:0.##} {3:0.##}, turned {4:0.#} {5:0.#} {6:0.#}, scale {7:0.##} {8:0.##} {9:0.##}", w[1],
				o.position.x, o.position.y, o.position.z, o.localEulerAngles.x, o.localEulerAngles.y, o.localEulerAngles.z, o.localScale.x, o.localScale.y, o.localScale.z));
			return;
		case "screen":
			Console.WriteLine(Host.Screen());
			return;
		default:
			Console.WriteLine(Help);
			return;
		}
		Host.Step();
	}

	// A press on the button NAME that a player sees (Host.Shown, its image on): its pointer handlers get down and up,
	// then, while it is enabled and interactable, its own binding (the crane's Lift, Drop, Reset, the tutorial's OK)
	// or else the loaded scene's handler's OnButtonClick(name). A name that no object has (the back key) goes to the handler.
	static void Click(string name)
	{
		GameObject[] seen = Host.Shown(name);
		if (seen == null)
		{
			Call(null, "OnButtonClick", name);
			return;
		}
		seen = Array.FindAll(seen, g => g.GetComponent<Image>() == null || g.GetComponent<Image>().enabled);
		GameObject go = Array.Find(seen, Usable) ?? (seen.Length > 0 ? seen[0] : null);
		if (go == null)
		{
			Console.WriteLine("! " + name + " is not on screen");
			return;
		}
		PointerEventData e = new PointerEventData(null);
		foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
			h.OnPointerDown(e);
		foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>())
			h.OnPointerUp(e);
		Button b = go.GetComponent<Button>();
		if (!Usable(go))
			Console.WriteLine("! " + name + " is disabled");
		else if (b.onClick.GetPersistentEventCount() == 0)
			Call(null, "OnButtonClick", name);
		else
			b.onClick.Invoke();
	}

	static bool Usable(GameObject go)
	{
		Button b = go.GetComponent<Button>();
		return b != null && b.enabled && b.interactable;
	}

	// A point of `touch`: NAME, or X Y.
	static Vector2 Where(string[] w, ref int at)
	{
		float x;
		if (!float.TryParse(w[at], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
			return Point(w[at++]);
		at += 2;
		return new Vector2(x, F(w[at - 1]));
	}

	// The screen point of the named object (an on-screen control) in the first enabled camera that has it in view.
	static Vector2 Point(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null)
			foreach (Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
			{
				Vector3 p = c.WorldToScreenPoint(go.transform.position);
				if (c.enabled && p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
					return p;
			}
		throw new ArgumentException("no camera sees " + name);
	}

	// Calls a method bound in the scene: on the named object, or on the loaded scene's handler.
	static void Call(GameObject target, string method, string arg)
	{
		UnityEngine.Object[] all = target != null ? target.GetComponents<MonoBehaviour>() : UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour));
		foreach (MonoBehaviour b in all)
		{
			foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				ParameterInfo[] p = m.GetParameters();
				if (m.Name != method || p.Length != (arg == null ? 0 : 1) || (target != null && Array.IndexOf(Bound, b.GetType().Name + "." + method) < 0))
					continue;
				Type pt = arg == null ? null : p[0].ParameterType;
				object a = pt == null ? null : pt.IsEnum ? Enum.Parse(pt, arg) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
				m.Invoke(b, a == null ? null : new[] { a });
				return;
			}
		}
		Console.WriteLine("! nothing takes " + method);
	}
}
