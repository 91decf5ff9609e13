// Stand-in for UnityEngine.UI Graphic, MaskableGraphic, Text and Image (Unity UI): store and return text, colour, sprite and fill amount; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        // Every UI object carries a RectTransform.
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = string.Empty;
        [SerializeField] int m_ResizeTextMaxSize = 40;

        public virtual string text
        {
            get { return m_Text; }
            // Unity keeps an empty string for null.
            set { m_Text = value ?? string.Empty; }
        }

        public int resizeTextMaxSize
        {
            get { return m_ResizeTextMaxSize; }
            set { m_ResizeTextMaxSize = value; }
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        // Unity clamps the fill to 0..1.
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Sizing to the sprite's pixels is rendering work: nothing to do here.
        public virtual void SetNativeSize()
        {
        }
    }
}
