// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current selection, the raycasts of the enabled raycasters and whether the pointer is over what they meet.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        private GameObject m_CurrentSelected;

        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selected == m_CurrentSelected)
                return;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
        }

        // Whether the pointer (the mouse, id -1, or the touch with that finger id) is over an object that the raycasters meet.
        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2? at = pointerId < 0 ? Input.mousePosition : Input.touches.Where(t => t.fingerId == pointerId).Select(t => (Vector2?)t.position).FirstOrDefault();
            var hits = new List<RaycastResult>();
            if (at != null) RaycastAll(new PointerEventData(this) { position = at.Value }, hits);
            return hits.Count > 0;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Overlay canvases over the others, then the higher sorting order, then the canvas drawn later; each one's topmost first.
            foreach (BaseRaycaster raycaster in FindObjectsOfType<BaseRaycaster>().Reverse()
                         .OrderBy(r => r.GetComponent<Canvas>() is Canvas c && c.renderMode == RenderMode.ScreenSpaceOverlay ? 0 : 1)
                         .ThenByDescending(r => r.GetComponent<Canvas>() is Canvas c ? c.sortingOrder : 0))
                raycaster.Raycast(eventData, raycastResults);
        }

        private void OnEnable()
        {
            if (current == null)
                current = this;
        }

        private void OnDisable()
        {
            if (current == this)
                current = null;
        }
    }
}
