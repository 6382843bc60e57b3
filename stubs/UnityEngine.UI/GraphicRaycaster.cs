// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: a Canvas's raycaster; it meets the canvas's graphics under the pointer.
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

        // The graphics of its canvas (not of a canvas nested in it) that take raycasts, their canvas groups letting the pointer
        // through, whose rect (not scaled to nothing) holds the pointer's position on the screen; the topmost (drawn last) first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.isActiveAndEnabled)
                return;
            List<RaycastResult> hits = new List<RaycastResult>();
            foreach (Graphic graphic in canvas.GetComponentsInChildren<Graphic>())
            {
                if (graphic.enabled && graphic.raycastTarget && graphic.rectTransform != null && CanvasOf(graphic.transform) == canvas &&
                    graphic.transform.lossyScale.x != 0 && graphic.transform.lossyScale.y != 0 &&
                    LetsThrough(graphic.transform) && RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, eventData.position, eventCamera))
                    hits.Add(new RaycastResult { gameObject = graphic.gameObject, module = this });
            }
            hits.Reverse();
            resultAppendList.AddRange(hits);
        }

        static Canvas CanvasOf(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas canvas && canvas.enabled)
                    return canvas;
            return null;
        }

        static bool LetsThrough(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup group && group.enabled)
                {
                    if (!group.blocksRaycasts)
                        return false;
                    if (group.ignoreParentGroups)
                        return true;
                }
            return true;
        }
    }
}
