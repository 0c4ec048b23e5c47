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
		return Picture(name, parent).gameObject.AddComponent<Button>();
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

	// A pop-up or page that ButtonAnims shows and hides, with its buttons.
	public static GameObject Popup(string name, GameObject parent, params string[] buttons)
	{
		GameObject p = Panel(name, parent, false);
		p.AddComponent<ButtonAnims>();
		Buttons(p, buttons);
		return p;
	}

	// The store ("ShopCanvas"): the items in a sliding "StoreContent", the first seven with their prices (the
	// coin packs and the unlock-alls), paged by PrevStore and NextStore.
	public static ButtonVisibilityForShopAndChangeText Shop(GameObject parent, params string[] items)
	{
		GameObject store = Popup("ShopCanvas", parent, "Close", "MoreGames");
		ButtonVisibilityForShopAndChangeText shop = store.AddComponent<ButtonVisibilityForShopAndChangeText>();
		GameObject[] b = Buttons(Go("StoreContent", store, typeof(RectTransform)), items);
		shop._PriceTexts = new Text[7];
		for (int i = 0; i < 7; i++)
			shop._PriceTexts[i] = Label("Price", b[i]);
		shop._UnlockAllLevelsButton = b[5];
		shop._UnlockAllTrainsButton = b[6];
		Buttons(store, "PrevStore", "NextStore");
		return shop;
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
