// Stand-in for Unity's UnityEngine.UI.Text: a plain holder of the string and its font settings, with an estimated size.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_Text = string.Empty;
        [SerializeField]
        private Font m_Font;
        [SerializeField]
        private int m_FontSize = 14;
        [SerializeField]
        private FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField]
        private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField]
        private bool m_BestFit;
        [SerializeField]
        private int m_MinSize = 10;
        [SerializeField]
        private int m_MaxSize = 40;
        [SerializeField]
        private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField]
        private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        [SerializeField]
        private float m_LineSpacing = 1f;

        private TextGenerator m_TextCache;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public bool resizeTextForBestFit
        {
            get { return m_BestFit; }
            set { m_BestFit = value; }
        }

        public int resizeTextMinSize
        {
            get { return m_MinSize; }
            set { m_MinSize = value; }
        }

        public int resizeTextMaxSize
        {
            get { return m_MaxSize; }
            set { m_MaxSize = value; }
        }

        public HorizontalWrapMode horizontalOverflow
        {
            get { return m_HorizontalOverflow; }
            set { m_HorizontalOverflow = value; }
        }

        public VerticalWrapMode verticalOverflow
        {
            get { return m_VerticalOverflow; }
            set { m_VerticalOverflow = value; }
        }

        // Nothing is laid out, so the generator holds the size best fit would pick and the extents, by the estimate below.
        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (m_TextCache == null)
                    m_TextCache = new TextGenerator();
                Rect rect = rectTransform != null ? rectTransform.rect : new Rect();
                // Font and font style play no part in any size here, while Unity measures the
                // font's own glyphs.
                int size = m_BestFit ? BestFitSize() : m_FontSize;
                float width = EstimateWidth(size);
                if (m_HorizontalOverflow == HorizontalWrapMode.Wrap)
                    width = Mathf.Min(width, rect.width);
                float height = EstimateHeight(size, rect.width);
                m_TextCache.fontSizeUsedForBestFit = size;
                m_TextCache.rectExtents = new Rect(rect.x, rect.yMax - height, width, height);
                return m_TextCache;
            }
        }

        public float preferredHeight
        {
            // Unity divides its generator's measure by the canvas's pixels per unit; here the
            // estimate is returned unscaled.
            get { return EstimateHeight(m_FontSize, rectTransform != null ? rectTransform.rect.width : 0f); }
        }

        // A glyph is taken as half the font size wide and a line as the font size times the line spacing.
        private float EstimateHeight(int size, float width)
        {
            int lines = 0;
            foreach (string paragraph in m_Text.Split('\n'))
            {
                float paragraphWidth = paragraph.Length * size * 0.5f;
                if (m_HorizontalOverflow == HorizontalWrapMode.Wrap && width > 0f && paragraphWidth > width)
                    lines += Mathf.CeilToInt(paragraphWidth / width);
                else
                    lines += 1;
            }
            return lines * size * m_LineSpacing;
        }

        private float EstimateWidth(int size)
        {
            float widest = 0f;
            foreach (string paragraph in m_Text.Split('\n'))
                widest = Mathf.Max(widest, paragraph.Length * size * 0.5f);
            return widest;
        }

        private int BestFitSize()
        {
            Rect rect = rectTransform != null ? rectTransform.rect : new Rect();
            for (int size = m_MaxSize; size > m_MinSize; size--)
            {
                bool fitsWidth = m_HorizontalOverflow == HorizontalWrapMode.Wrap || EstimateWidth(size) <= rect.width;
                if (fitsWidth && EstimateHeight(size, rect.width) <= rect.height)
                    return size;
            }
            return m_MinSize;
        }
    }
}
