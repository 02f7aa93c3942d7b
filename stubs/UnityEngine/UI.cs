// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// UI components (UnityEngine.UI) and pointer events (UnityEngine.EventSystems); Host.PointerDown/Up drive them.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1;
	}

	/// <summary>Takes pointer presses (so it is the pressed object, like Unity's Selectable).</summary>
	public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		void IPointerDownHandler.OnPointerDown(PointerEventData eventData) { }
		void IPointerUpHandler.OnPointerUp(PointerEventData eventData) { }
	}

	/// <summary>A click runs onClick when the button is interactable, enabled and active.</summary>
	public class Button : Selectable, IPointerClickHandler
	{
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { if (interactable && ActiveAndEnabled) onClick.Invoke(); }

		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new List<Action>();
			public void AddListener(Action call) => calls.Add(call);
			public void Invoke() { foreach (var c in calls.ToArray()) c(); }
			internal ButtonClickedEvent Copy() { var e = new ButtonClickedEvent(); e.calls.AddRange(calls); return e; }
		}
	}
}
