// Stand-in for the Unity engine (UnityEngine.UI): UI widgets. They hold their state and fire their
// events as Unity's do; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public bool preserveAspect;

		// Blank sprites have no size to take.
		public void SetNativeSize()
		{
		}
	}

	public class RawImage : MaskableGraphic
	{
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;

		public void Select()
		{
			EventSystem es = EventSystem.current;
			if (es != null)
				es.SetSelectedGameObject(gameObject);
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;

		// Turning a grouped toggle on first turns the group's others off (their events fire too).
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (value && m_Group != null)
					m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				m_Group = value;
				if (m_IsOn && value != null)
					value.NotifyToggleOn(this);
			}
		}
	}

	public class ToggleGroup : Behaviour
	{
		// The toggles that name this group, found among the active objects.
		List<Toggle> Toggles()
		{
			List<Toggle> list = new List<Toggle>();
			foreach (Toggle t in Object.FindObjectsOfType<Toggle>())
			{
				if (t.group == this)
					list.Add(t);
			}
			return list;
		}

		internal void NotifyToggleOn(Toggle on)
		{
			foreach (Toggle t in Toggles())
			{
				if (t != on)
					t.isOn = false;
			}
		}

		public void SetAllTogglesOff()
		{
			foreach (Toggle t in Toggles())
				t.isOn = false;
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		public SliderEvent onValueChanged = new SliderEvent();
		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; this.value = m_Value; }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; this.value = m_Value; }
		}

		// Kept within min..max; a change fires onValueChanged.
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				if (v == m_Value)
					return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public OnChangeEvent onValueChanged = new OnChangeEvent();
		[SerializeField] string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value)
					return;
				m_Text = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public float horizontalNormalizedPosition;
		public float verticalNormalizedPosition;
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public OptionData()
			{
			}

			public OptionData(string text)
			{
				this.text = text;
			}

			public string text;
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		public DropdownEvent onValueChanged = new DropdownEvent();
		public List<OptionData> options = new List<OptionData>();
		[SerializeField] int m_Value;

		public Text captionText;

		// A new value, kept within the options, fires onValueChanged; no options, no change.
		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value || options.Count == 0)
					return;
				m_Value = Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(m_Value);
			}
		}

		public void RefreshShownValue()
		{
			if (captionText != null)
				captionText.text = m_Value < options.Count ? options[m_Value].text : "";
		}

		public void ClearOptions()
		{
			options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}

		public void AddOptions(List<string> texts)
		{
			foreach (string t in texts)
				options.Add(new OptionData(t));
			RefreshShownValue();
		}
	}
}
