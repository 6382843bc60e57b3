// Stand-in for Unity's UnityEngine.UI.Image: a plain holder of the sprite and how it is filled.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private Type m_Type = Type.Simple;
        [SerializeField]
        private bool m_PreserveAspect;
        [SerializeField]
        private float m_FillAmount = 1f;

        private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// This is stored only, because nothing here tests hits against sprite alpha as Unity's
        /// Image does when the value is above zero.
        /// </summary>
        public float alphaHitTestMinimumThreshold { get; set; }

        // Sizes the rect to the sprite's pixels, at the canvas's default 100 reference pixels per unit.
        public void SetNativeSize()
        {
            Sprite active = overrideSprite;
            if (active == null || rectTransform == null)
                return;
            float pixelsPerUnit = active.pixelsPerUnit / 100f;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(active.rect.width / pixelsPerUnit, active.rect.height / pixelsPerUnit);
        }
    }
}
