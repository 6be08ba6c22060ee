// Stand-in for UnityEngine.UI's selectables (Selectable, Button, Toggle, Slider): plain state and events; clicks
// come from the host (Button.onClick.Invoke(), Toggle.isOn = !isOn).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[System.Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent mOnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick => mOnClick;
	}

	public class Toggle : Selectable
	{
		[System.Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool mIsOn;
		public bool isOn
		{
			get => mIsOn;
			set { if(mIsOn == value) return; mIsOn = value; onValueChanged.Invoke(value); }
		}
	}

	public class Slider : Selectable
	{
		public float minValue = 0f;
		public float maxValue = 1f;
		[SerializeField] float mValue;
		/// <summary>
		/// This only clamps, while Unity's Slider also calls onValueChanged when the value changes.
		/// </summary>
		public float value { get => mValue; set => mValue = Mathf.Clamp(value, minValue, maxValue); }
	}
}
