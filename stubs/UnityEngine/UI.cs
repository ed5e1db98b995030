// Stand-in for the Unity engine, written for this project: UI (Image, Text, Button), UnityEvent,
// the pointer event interfaces and scene loading, with only the members the project calls.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData { }

	/// <summary>Made by Engine.PointerDown / PointerUp; position = the object's position.</summary>
	public class PointerEventData : BaseEventData
	{
		public int pointerId;
		public Vector2 position;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		/// <summary>The RectTransform takes the sprite's size.</summary>
		public void SetNativeSize()
		{
			if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	/// <summary>Takes part in presses, as Unity's does, so a press on it stays with it.</summary>
	public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public bool interactable = true;

		public bool IsInteractable() { return interactable; }
		public void OnPointerDown(PointerEventData eventData) { }
		public void OnPointerUp(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		/// <summary>Invokes onClick while interactable, enabled and active.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (IsInteractable() && enabled && gameObject.activeInHierarchy) m_OnClick.Invoke();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scenes are built by the builders the host registers.
	/// </summary>
	public static class SceneManager
	{
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		internal static void Clear() { builders.Clear(); }

		/// <summary>
		/// Destroys at once every root not kept with DontDestroyOnLoad, prints "scene: name" and
		/// builds the scene.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject root in Engine.roots.ToArray()) if (!root.keep) Engine.Kill(root);
			Console.WriteLine("scene: " + sceneName);
			if (builders.TryGetValue(sceneName, out Action build)) build();
			else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: not registered");
		}
	}
}
