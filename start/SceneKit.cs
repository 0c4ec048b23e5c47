// The start's shorthands for building a scene's objects, as the editor would have laid them out.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
	// A new object under parent (or at the root), with the given components.
	public static GameObject Go(string name, GameObject parent = null, params System.Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	// A new object under parent holding component T.
	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	public static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	// An image with blank placeholder art.
	public static Image Picture(string name, GameObject parent)
	{
		Image i = Add<Image>(name, parent);
		i.sprite = Blank(name);
		return i;
	}

	public static Button Press(string name, GameObject parent)
	{
		Picture(name, parent);
		return parent.transform.FindChild(name).gameObject.AddComponent<Button>();
	}

	public static GameObject[] Buttons(GameObject parent, params string[] names)
	{
		GameObject[] b = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			b[i] = Press(names[i], parent).gameObject;
		return b;
	}

	// A canvas root: a pop-up, page or HUD.
	public static GameObject Panel(string name, GameObject parent = null, bool enabled = true)
	{
		GameObject go = Go(name, parent, typeof(RectTransform));
		go.AddComponent<Canvas>().enabled = enabled;
		return go;
	}

	public static Sprite Blank(string name)
	{
		Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		s.name = name;
		return s;
	}

	public static Sprite[] Blanks(params string[] names)
	{
		Sprite[] s = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++)
			s[i] = Blank(names[i]);
		return s;
	}

	// An inspector value, private [SerializeField] fields too.
	public static void Set(object target, string field, object value)
	{
		System.Type t = target.GetType();
		FieldInfo f = null;
		while (f == null && t != null)
		{
			f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			t = t.BaseType;
		}
		f.SetValue(target, value);
	}
}
