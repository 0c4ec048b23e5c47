// The start: does the host's part. Builds the scenes, drives the frame loop and passes typed input on.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const string Help = "click NAME | call OBJECT METHOD [ARG] | wait SECONDS | hold KEY SECONDS | touch X Y SECONDS | slide NAME VALUE | move OBJECT X Y Z | screen | help | quit";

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

	static void Command(string[] w)
	{
		if (w.Length == 0)
			return;
		switch (w[0])
		{
		case "click":
			Call(null, "OnButtonClick", w[1]);
			break;
		case "call":
			Call(GameObject.Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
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
			Touch t = new Touch();
			t.position = new Vector2(F(w[1]), F(w[2]));
			Host.Touches.Add(t);
			Host.Run(F(w[3]));
			Host.Touches.Clear();
			break;
		case "slide":
			GameObject.Find(w[1]).GetComponent<Slider>().value = F(w[2]);
			break;
		case "move":
			GameObject.Find(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
			break;
		case "screen":
			Console.WriteLine(Host.Screen());
			break;
		default:
			Console.WriteLine(Help);
			return;
		}
		Host.Step();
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
				if (m.Name != method || p.Length != (arg == null ? 0 : 1))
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
