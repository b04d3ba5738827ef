// Stand-in for Unity's UI: Text, Image and Button as plain components. A button's onClick holds the
// listeners that the scene gives it; the host presses it, as the event system would.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public bool fillClockwise = true;
		public Color color = new Color(1f, 1f, 1f);
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			private readonly List<UnityAction> _listeners = new List<UnityAction>();

			public void AddListener(UnityAction call)
			{
				_listeners.Add(call);
			}

			public void Invoke()
			{
				foreach (UnityAction call in _listeners) call();
			}
		}

		/// <summary>The button's graphic: the Image on its object.</summary>
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}
}
