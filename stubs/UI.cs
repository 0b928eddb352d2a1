// Stand-in for Unity's UI package (UnityEngine.UI) and its events (UnityEngine.Events): the controls hold their
// values, and setting a Toggle's or Slider's value raises onValueChanged, as a touch would. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class InputField : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Toggle : Component
	{
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn
		{
			get { return on; }
			set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
		}
	}

	public class Slider : Component
	{
		float current;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value
		{
			get { return current; }
			set { if (current != value) { current = value; onValueChanged.Invoke(value); } }
		}
	}
}
