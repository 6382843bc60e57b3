// Stand-in for TextMesh Pro's TMP_Text and TextMeshPro: hold the text and build its character table.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [System.Flags]
    public enum TMP_VertexDataUpdateFlags
    {
        None = 0x0,
        Vertices = 0x1,
        Uv0 = 0x2,
        Uv2 = 0x4,
        Uv4 = 0x8,
        Colors32 = 0x10,
        All = 0xFF
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_text = string.Empty;
        [SerializeField]
        protected float m_fontSize = 36f;
        [SerializeField]
        protected float m_lineSpacing;

        private TMP_TextInfo m_textInfo;
        private bool m_isMeshDirty = true;

        public virtual string text
        {
            get { return m_text; }
            set
            {
                if (m_text == value)
                    return;
                m_text = value ?? string.Empty;
                m_isMeshDirty = true;
            }
        }

        public override Color color
        {
            get { return base.color; }
            set
            {
                if (base.color == value)
                    return;
                base.color = value;
                m_isMeshDirty = true;
            }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        public float lineSpacing
        {
            get { return m_lineSpacing; }
            set { m_lineSpacing = value; }
        }

        // The character table of the current text, rebuilt when the text or colour has changed since the last build.
        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_textInfo == null || m_isMeshDirty)
                {
                    m_textInfo = TMP_TextInfo.Parse(m_text, color);
                    m_isMeshDirty = false;
                }
                return m_textInfo;
            }
        }

        // Nothing is drawn, so pushing the edited vertex data to a mesh has no effect.
        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags)
        {
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
