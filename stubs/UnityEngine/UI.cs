// Stand-in for the Unity engine's UI, events and event system: the controls keep their values and
// call their listeners; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Controls here store their values and call listeners in the order added; Toggle and Slider
    /// fire onValueChanged only when the stored value changes.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in _calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    /// <summary>
    /// Concrete here, unlike Unity's Graphic, which is abstract.
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite;

        /// <summary>
        /// Kept within 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        private bool _isOn;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>
        /// A change calls onValueChanged.
        /// </summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        private float _value;

        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// Kept within minValue..maxValue; a change calls onValueChanged.
        /// </summary>
        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (_value != clamped)
                {
                    _value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        /// <summary>
        /// A plain field here: setting it calls no listener, unlike Unity's Dropdown, whose value
        /// property invokes onValueChanged on a change.
        /// </summary>
        public int value;
    }
}
