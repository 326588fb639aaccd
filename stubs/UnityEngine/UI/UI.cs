// Stand-in for the Unity engine's UI (UnityEngine.UI): Graphic, Image, Text, Button, Toggle,
// GraphicRaycaster. Nothing is drawn; the host reads Text contents and Image sprite names. Not
// Unity: just enough to run the project.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public int fontSize = 14;

        /// <summary>Width of the text on one line: half the font size a character.</summary>
        public float preferredWidth
        {
            get { return text.Length * fontSize * 0.5f; }
        }
    }

    public class Selectable : Behaviour
    {
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private readonly ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
        }
    }

    /// <summary>A click flips isOn, as Unity's Toggle does.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private readonly ToggleEvent changed = new ToggleEvent();
        private bool on;

        public ToggleEvent onValueChanged
        {
            get { return changed; }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                changed.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
        }
    }

    /// <summary>Finds nothing: there are no pointer positions over drawn UI here.</summary>
    public class GraphicRaycaster : Behaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
        }
    }
}
