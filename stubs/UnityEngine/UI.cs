// Plain stand-in of the Unity engine for running the game's scripts on .NET: UI components, events and pointer
// handlers. Nothing is drawn: Host.Screen() lists what would be seen; UI events are the host's calls.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
		// the listeners the scene binds
		public int GetPersistentEventCount() => calls.Count;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour { }
	public class PointerEventData { public PointerEventData(EventSystem eventSystem) { } }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public Sprite sprite, overrideSprite; public float fillAmount = 1; }
	public class Button : UIBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}
	public class Slider : UIBehaviour
	{
		public float minValue, maxValue = 1;
		float v;
		public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
	}
}
