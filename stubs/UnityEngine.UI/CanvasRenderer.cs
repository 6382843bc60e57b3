// Stand-in for Unity's UnityEngine.CanvasRenderer: holds the alpha a Graphic cross-fades to.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        private float m_Alpha = 1f;

        public void SetAlpha(float alpha) { m_Alpha = alpha; }
    }
}
