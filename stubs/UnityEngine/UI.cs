// Stand-in for the Unity engine: UI controls, their events and the pointer click that drives them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        protected bool Usable => interactable && isActiveAndEnabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>A click on an active, enabled and interactable button calls its listeners.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored here, so null works; Unity's Button reads eventData.button,
            // clicks for the left button only, and throws on null.
            if (Usable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on = true;

        /// <summary>onValueChanged fires on a change only.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (value == on) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Likewise, eventData is never read here, unlike in Unity's Toggle.
            if (Usable) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get => maxValue == minValue ? 0 : (current - minValue) / (maxValue - minValue);
            set => this.value = minValue + (maxValue - minValue) * value;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        public Graphic placeholder;

        /// <summary>True from ActivateInputField until the field's object goes inactive, which ends the editing.</summary>
        public bool isFocused { get; internal set; }

        /// <summary>
        /// Focus comes at once here; Unity's InputField only becomes focused on its next update.
        /// </summary>
        public void ActivateInputField() => isFocused = true;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        /// <summary>
        /// This is a field here, so setting it moves nothing; Unity's normalizedPosition property
        /// moves the content.
        /// </summary>
        public Vector2 normalizedPosition;

        /// <summary>Moves the content across the viewport: 0 shows its left end, 1 its right end.</summary>
        public float horizontalNormalizedPosition
        {
            get => normalizedPosition.x;
            set
            {
                normalizedPosition = new Vector2(value, normalizedPosition.y);
                if (content == null || viewport == null) return;
                var p = content.position;
                p.x = viewport.position.x + viewport.rect.x - content.rect.x - value * (content.rect.width - viewport.rect.width);
                content.position = p;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Mixes audio groups; the game routes no sound through one.</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>A signed-in player of a social platform; the game signs in through Facebook instead.</summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}
