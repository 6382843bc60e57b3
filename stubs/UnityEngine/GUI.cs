// Stands in for UnityEngine.GUI (immediate-mode GUI): nothing is drawn and no control is ever pressed.
namespace UnityEngine
{
    public static partial class GUI
    {
        public static bool Button(Rect position, string text) { return false; }

        public static void Label(Rect position, string text) { }

        public static string TextField(Rect position, string text, int maxLength) { return text; }
    }
}
