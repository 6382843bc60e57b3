// Stand-in for TextMesh Pro's TMP_TextUtilities: no link is laid out on screen; the characters are laid out as one monospace line.
using UnityEngine;

namespace TMPro
{
    public static class TMP_TextUtilities
    {
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            return -1;
        }

        // The text's characters (its rich-text tags aside) laid out evenly across its rect, as one monospace line: the
        // character whose cell holds the screen position (-1 outside the rect, or on a blank when only visible ones count).
        public static int FindIntersectingCharacter(TMP_Text text, Vector3 position, Camera camera, bool visibleOnly)
        {
            RectTransform rectTransform = text.rectTransform;
            TMP_TextInfo info = text.textInfo;
            Vector2 local;
            if (rectTransform == null || info.characterCount == 0 ||
                !RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, position, camera, out local) || !rectTransform.rect.Contains(local))
                return -1;
            Rect rect = rectTransform.rect;
            int index = Mathf.Min(Mathf.FloorToInt((local.x - rect.xMin) / rect.width * info.characterCount), info.characterCount - 1);
            return visibleOnly && !info.characterInfo[index].isVisible ? -1 : index;
        }
    }
}
