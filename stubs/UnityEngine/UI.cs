// Stand-in for the Unity engine: UnityEngine.UI and UnityEngine.Events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_calls = new();
        public void AddListener(UnityAction call) => m_calls.Add(call);
        public void RemoveListener(UnityAction call) => m_calls.RemoveAll(c => c.Equals(call));
        public void RemoveAllListeners() => m_calls.Clear();
        public void Invoke() { foreach (var c in m_calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_calls = new();
        public void AddListener(UnityAction<T0> call) => m_calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_calls.RemoveAll(c => c.Equals(call));
        public void RemoveAllListeners() => m_calls.Clear();
        public void Invoke(T0 arg0) { foreach (var c in m_calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_text = "";
        // Like Unity, null is stored as "".
        public string text { get => m_text; set => m_text = value ?? ""; }
        public int fontSize { get; set; } = 14;
        /// <summary>
        /// Estimated as half the font size per character, so 12 characters at size 14 give 84.
        /// Unity measures the font's actual glyphs.
        /// </summary>
        public float preferredWidth => (text?.Length ?? 0) * fontSize * 0.5f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public void SetNativeSize()
        {
            if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// This stub only checks isActiveAndEnabled. Unity also ignores clicks from buttons other
        /// than the left one and from buttons that are not interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled) onClick.Invoke(); }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        string m_text = "";
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        // onValueChanged fires only when the text actually changes (as in Unity).
        public string text
        {
            get { return m_text; }
            set
            {
                value = value ?? "";
                if (m_text == value) return;
                m_text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float m_value;
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float value
        {
            get { return m_value; }
            set
            {
                value = Math.Max(minValue, Math.Min(maxValue, value));
                if (m_value == value) return;
                m_value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
    }

    public class GraphicRaycaster : Behaviour
    {
        // Hits only the host-set EventSystem.pointerOver, when it is this object or below it.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var es = EventSystem.current;
            GameObject over = es != null ? es.pointerOver : null;
            if (over == null || !over.activeInHierarchy) return;
            for (var t = over.transform; t != null; t = t.parent)
                if (t.gameObject == gameObject)
                {
                    resultAppendList.Add(new RaycastResult { gameObject = over });
                    return;
                }
        }
    }
}
