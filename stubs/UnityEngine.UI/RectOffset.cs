// Stand-in for Unity's UnityEngine.RectOffset: the four edge offsets a layout group pads its children with.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset() { }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}
