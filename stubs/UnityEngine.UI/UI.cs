// Stand-in for UnityEngine.UI: the widgets keep their text, colour, sprite and fill so the host can show
// them; nothing is drawn. Image.fillAmount is clamped to 0..1 as in the engine.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public enum TextAnchor { MiddleLeft, MiddleRight }

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public void SetNativeSize() { }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public float verticalNormalizedPosition;
    }
}
