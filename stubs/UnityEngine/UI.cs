// Stand-in for the Unity engine's UI, event and ad modules: UnityEngine.UI (Text, Image, InputField,
// Canvas hold their values), UnityEngine.Events.UnityEvent (listeners called on Invoke),
// UnityEngine.EventSystems pointer handlers, and UnityEngine.Advertisements.Advertisement.Initialize.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void RemoveListener(UnityAction a) => listeners.Remove(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() { foreach (var a in listeners.ToArray()) a(); }
	}
	[Serializable]
	public class UnityEvent<T>
	{
		readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> a) => listeners.Add(a);
		public void RemoveListener(UnityAction<T> a) => listeners.Remove(a);
		public void Invoke(T arg) { foreach (var a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta, pressPosition;
		public GameObject pointerPress;
		public int clickCount = 1;
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}
	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}
	public enum ImageType { Simple, Sliced, Tiled, Filled }
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public ImageType type;
	}
	public class RawImage : Graphic { public Texture texture; }
	public class Selectable : MonoBehaviour { public bool interactable = true; }
	public class Button : Selectable
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
	}
	public class InputField : Selectable
	{
		string value = "";
		public Text textComponent;
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChange = new OnChangeEvent();
		public string text
		{
			get => value;
			set { this.value = value ?? ""; if (textComponent != null) textComponent.text = this.value; onValueChange.Invoke(this.value); }
		}
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
	}
	public class Slider : Selectable { public float value, minValue, maxValue = 1; }
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		public static void Initialize(string appId, bool testMode) { isInitialized = true; Engine.Log("ads: Advertisement.Initialize"); }
	}
}

namespace UnityEngine.SocialPlatforms { public interface ISocialPlatform { } }
