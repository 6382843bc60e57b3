// Stand-in for Unity's UnityEngine.TextGenerator and the wrap modes of UI text: holds the size a best-fit text used and its extents.
namespace UnityEngine
{
    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public sealed class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
        public Rect rectExtents { get; internal set; }
    }
}
