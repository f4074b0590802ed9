// Stand-in for the Unity engine's UI: events, pointer data and the Button, Toggle, Text and Image
// components. Nothing is drawn; the host presses buttons by calling their pointer handlers.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> m_calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void Invoke()
		{
			foreach (UnityAction call in m_calls.ToArray())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_calls.ToArray())
				call(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta;
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		bool m_pressed;

		protected bool IsPressed() { return m_pressed && interactable && gameObject.activeInHierarchy; }
		public virtual void OnPointerDown(PointerEventData eventData) { m_pressed = true; }
		public virtual void OnPointerUp(PointerEventData eventData) { m_pressed = false; }
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();

		/// <summary>
		/// eventData is ignored, so any pointer button clicks here; Unity's Button reacts only to
		/// the left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && gameObject.activeInHierarchy)
				onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool m_isOn = true;

		/// Setting a new value fires onValueChanged.
		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if (m_isOn == value)
					return;
				m_isOn = value;
				onValueChanged.Invoke(value);
			}
		}

		/// <summary>
		/// eventData is ignored here; Unity's Toggle flips only on a left-button click.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && gameObject.activeInHierarchy)
				isOn = !isOn;
		}
	}

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		float m_fillAmount = 1f;

		public float fillAmount
		{
			get { return m_fillAmount; }
			set { m_fillAmount = Mathf.Clamp01(value); }
		}
	}
}
