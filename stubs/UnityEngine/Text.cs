// Stand-in for UnityEngine.UnityException, CharacterInfo, TextEditor and GUIUtility.systemCopyBuffer: plain values; the clipboard is a string in memory.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public int advance { get; set; }
        public int glyphWidth { get; set; }
    }

    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class TextEditor
    {
        int selectStart, selectEnd;

        public string text { get; set; } = "";
        public void SelectAll() { selectStart = 0; selectEnd = text.Length; }

        public void Copy()
        {
            if (selectEnd > selectStart) GUIUtility.systemCopyBuffer = text.Substring(selectStart, selectEnd - selectStart);
        }
    }
}
