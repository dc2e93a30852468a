// Stand-in for Unity's UI and event-system types, written from the scripts' calls: they hold state
// that the host prints and clicks; nothing is drawn or laid out.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
        public Color color;
        public int fontSize = 14;
    }

    /// <summary>
    /// Holds only disabledColor, while Unity's ColorBlock also has normal, highlighted, pressed and
    /// selected colours, a multiplier and a fade duration.
    /// </summary>
    public struct ColorBlock
    {
        public Color disabledColor;

        public static ColorBlock defaultColorBlock { get { return new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) }; } }
    }

    public class Button : Component
    {
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners) call(); }
        }
    }

    public class LayoutElement : Component
    {
        public float minHeight, minWidth;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    public class HorizontalOrVerticalLayoutGroup : Component
    {
        public RectOffset padding = new RectOffset();
        public float spacing;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
