// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: a Canvas's raycaster; nothing is drawn, so it hits nothing.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
        public override Camera eventCamera
        {
            get
            {
                Canvas canvas = GetComponent<Canvas>();
                if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay)
                    return null;
                return canvas.worldCamera;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
        }
    }
}
