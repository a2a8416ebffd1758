// Stand-in for the game engine's UI, pointer events, events and scene manager: labels, images, sliders
// and buttons that report what they show, and scenes loaded by the name the start registered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call) => listeners.Add(call);

		public void Invoke() => listeners.ForEach(l => l());
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> call) => listeners.Add(call);

		public void Invoke(T arg) => listeners.ForEach(l => l(arg));
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		string shown;
		public Color color = Color.white;

		public string text
		{
			get => shown;
			set
			{
				if (shown == value) return;
				shown = value;
				Engine.Report(name + ": " + (value ?? "").Replace("\n", " "));
			}
		}
	}

	public class Image : Behaviour
	{
		Sprite shown;
		float fill = 1f;
		public Color color = Color.white;

		public Sprite sprite
		{
			get => shown;
			set
			{
				if (shown == value) return;
				shown = value;
				Engine.Report(name + " sprite " + value?.name);
			}
		}

		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue, maxValue = 1f;
		public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

		/// <summary>Kept between minValue and maxValue; a change calls onValueChanged.</summary>
		public float value
		{
			get => current;
			set
			{
				value = Math.Clamp(value, minValue, maxValue);
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Button : Behaviour
	{
		public readonly UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
	}

	public class PointerEventData
	{
		public Vector2 position, delta;
		public int pointerId;
		public Camera pressEventCamera;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>Loads at the frame's end; the async load first reports progress over a few frames.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.Loading = new AsyncOperation { scene = sceneName };

		public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
	}
}
