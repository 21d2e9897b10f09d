// Stand-in for UnityEngine.UI's Selectable, Button, Slider, Toggle and InputField (headless: values are
// set by the scripts or by the start's typed commands; a click is Button.OnPointerClick).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField] protected bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public virtual bool IsInteractable()
        {
            // Only this object's own flag counts here; in Unity an enclosing CanvasGroup that
            // disallows interaction also makes this false.
            return m_Interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] protected ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>
        /// A tap: runs onClick when the button is active, enabled and interactable, as in Unity.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored, so a click with any pointer button runs onClick; Unity's
            // Button reacts only to the left button.
            if (!enabled || !gameObject.activeInHierarchy || !IsInteractable())
            {
                return;
            }
            m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] protected float m_MinValue = 0f;
        [SerializeField] protected float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;
        [SerializeField] protected SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        /// <summary>
        /// Clamped to minValue..maxValue; onValueChanged runs only when the stored value changes.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private void Set(float input)
        {
            float v = input < m_MinValue ? m_MinValue : input > m_MaxValue ? m_MaxValue : input;
            if (v == m_Value)
            {
                return;
            }
            m_Value = v;
            m_OnValueChanged?.Invoke(v);
        }
    }

    public class Toggle : Selectable
    {
        [SerializeField] protected bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            // This only stores the value; Unity's Toggle also fires onValueChanged and informs its
            // toggle group.
            set { m_IsOn = value; }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        public string text
        {
            get { return m_Text; }
            // This only stores the text; Unity's InputField also raises onValueChanged.
            set { m_Text = value ?? ""; }
        }
    }
}
