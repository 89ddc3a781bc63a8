// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): widgets
// keep their state; the host presses and clicks them through the pointer handlers, as Unity's
// event system would.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// UnityEvent calls a copy of its listener list, so a listener added during Invoke waits for
    /// the next call.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public float fadeDuration;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; } = new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
            pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
            fadeDuration = 0.1f
        };

        public Graphic targetGraphic { get; set; }

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed
        }

        public void OnPointerDown(PointerEventData eventData) => Transition(SelectionState.Pressed);

        public void OnPointerUp(PointerEventData eventData) => Transition(SelectionState.Normal);

        public void OnPointerEnter(PointerEventData eventData) => Transition(SelectionState.Highlighted);

        /// <summary>
        /// Empty here, so presses never tint targetGraphic; Unity's Selectable blends it toward the
        /// matching color in colors.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }

        private void Transition(SelectionState state)
        {
            if (isActiveAndEnabled && interactable)
            {
                DoStateTransition(state, false);
            }
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}
