// Stand-in for TextMesh Pro's TMP_TextUtilities: nothing is laid out on screen, so no position falls on a link.
using UnityEngine;

namespace TMPro
{
    public static class TMP_TextUtilities
    {
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            return -1;
        }

        public static int FindIntersectingCharacter(TMP_Text text, Vector3 position, Camera camera, bool visibleOnly)
        {
            return -1;
        }
    }
}
