// Stand-in for the Unity engine (UnityEngine.UI), written for this project; not Unity's code.
// Nothing is drawn; the components keep their state in serialized fields so Instantiate copies it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        [SerializeField] private Color _color = Color.white;

        public Color color { get { return _color; } set { _color = value; } }

        // The CanvasRenderer on the same object, added on first use.
        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        // No animation: the alpha is set at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            canvasRenderer.SetAlpha(alpha);
        }

        /// <summary>
        /// Image does not override this, so an Image keeps its size here. In Unity,
        /// Image.SetNativeSize resizes its RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string _text = "";
        [SerializeField] private int _fontSize = 14;

        public string text { get { return _text; } set { _text = value; } }
        public int fontSize { get { return _fontSize; } set { _fontSize = value; } }
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        [SerializeField] private Sprite _sprite;
        [SerializeField] private float _fillAmount = 1f;
        [SerializeField] private FillMethod _fillMethod = FillMethod.Radial360;
        [SerializeField] private Type _type = Type.Simple;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
        public FillMethod fillMethod { get { return _fillMethod; } set { _fillMethod = value; } }
        public Type type { get { return _type; } set { _type = value; } }
    }

    public class Selectable : Behaviour
    {
        [SerializeField] private bool _interactable = true;
        [SerializeField] private Image _image;

        public bool interactable { get { return _interactable; } set { _interactable = value; } }

        // The assigned Image, else the Image on the same object.
        public Image image
        {
            get { return _image != null ? _image : GetComponent<Image>(); }
            set { _image = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value ?? new ButtonClickedEvent(); }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] private string _text = "";

        public string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public class ScrollRect : Behaviour
    {
        [SerializeField] private float _verticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return _verticalNormalizedPosition; }
            set { _verticalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }

    public abstract class LayoutGroup : Behaviour
    {
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
    }
}
