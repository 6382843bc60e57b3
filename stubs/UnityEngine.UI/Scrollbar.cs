// Stand-in for Unity's UnityEngine.UI.Scrollbar: a plain holder of the handle's size.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [SerializeField]
        private float m_Size = 0.2f;

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }
}
