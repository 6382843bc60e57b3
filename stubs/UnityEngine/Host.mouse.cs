// Stand-in for the engine's mouse messages: each frame, before Update, the pointer's ray from each enabled camera that draws
// to the screen (the deepest first) finds the collider it meets first, one 3D and one 2D; a press sends OnMouseDown to its
// object, a held button OnMouseDrag to the object pressed, a release OnMouseUpAsButton (when still over it) and OnMouseUp.
using System.Linq;

namespace UnityEngine
{
    public static partial class Host
    {
        static readonly GameObject[] s_MousePressed = new GameObject[2];

        static GameObject[] UnderMouse()
        {
            var under = new GameObject[2];
            Vector3 pointer = Input.mousePosition;
            foreach (var camera in FindCameras())
            {
                if (!camera.pixelRect.Contains(pointer)) continue;
                Ray ray = camera.ScreenPointToRay(pointer);
                // As far as the far plane along the ray.
                float distance = Mathf.Approximately(ray.direction.z, 0f) ? Mathf.Infinity : Mathf.Abs((camera.farClipPlane - camera.nearClipPlane) / ray.direction.z);
                int mask = camera.cullingMask & camera.eventMask & Physics.DefaultRaycastLayers;
                if (under[0] == null && Physics.Raycast(ray, out RaycastHit hit, distance, mask))
                    under[0] = hit.collider.attachedRigidbody != null ? hit.collider.attachedRigidbody.gameObject : hit.collider.gameObject;
                if (under[1] == null && Physics2D.GetRayIntersection(ray, distance, mask) is RaycastHit2D hit2D && hit2D)
                    under[1] = hit2D.collider.gameObject;
            }
            return under;
        }

        static Camera[] FindCameras() =>
            Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled && c.targetTexture == null).OrderByDescending(c => c.depth).ToArray();

        static void SendMouseEvents()
        {
            bool down = Input.GetMouseButtonDown(0), up = Input.GetMouseButtonUp(0), held = Input.GetMouseButton(0);
            if (!down && !up && !held && s_MousePressed[0] == null && s_MousePressed[1] == null) return;
            var under = UnderMouse();
            for (int slot = 0; slot < 2; slot++)
            {
                if (down && under[slot] != null)
                {
                    s_MousePressed[slot] = under[slot];
                    under[slot].SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                }
                var pressed = s_MousePressed[slot];
                if (pressed == null) continue;
                if (up)
                {
                    s_MousePressed[slot] = null;
                    if (pressed == under[slot]) pressed.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
                    pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                }
                else if (held) pressed.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
                else s_MousePressed[slot] = null;
            }
        }
    }
}
