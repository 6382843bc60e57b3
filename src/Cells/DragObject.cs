using UnityEngine;

namespace Cells
{
    /// <summary>
    /// Lets only the cell held by parent.dragging follow the pointer. Drags are blocked while a
    /// merge runs.
    /// </summary>
    public class DragObject : MonoBehaviour
    {
        public Challenge_MAT_NAT_1_Cells parent;
        private Collider coll;

        private void OnMouseDown()
        {
            parent.dragging = this;
        }

        /// <summary>
        /// we need this because -if toggle is off- we need to get the new reference of the <see cref="CollisionDetector"/> of the other.
        /// We want to get it once at the right moment, not continuously
        /// </summary>
        private void OnMouseUp()
        {
            coll = GetComponent<Collider>();
        }

        private void Update()
        {
            // coll is set by OnMouseDrag or OnMouseUp. If the mouse is released with no drag
            // frame, coll can still be unassigned here.
            if (Input.GetMouseButtonUp(0) && parent.dragging == this)
            {
                parent.dragging = null;
                coll.isTrigger = false;


                // this makes the plus sign disappear.
                // it's only used when we drag an element over another and it changes the sign shown
                GetComponent<CollisionDetector>().Deselect();
            }
        }


        /// <summary>
        /// This is to move the objects on drag
        /// </summary>
        private void OnMouseDrag()
        {
            if (parent.dragging != this) return;
            if (parent.mixingCells) return;
            // The cell's own screen depth is kept, so converting the mouse position back to world
            // space leaves the cell in its plane.
            float z = Camera.main.WorldToScreenPoint(this.gameObject.transform.position).z;

            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z));
            
            coll = GetComponent<Collider>();
            // A trigger collider is what lets CollisionDetector.OnTriggerEnter begin a merge.
            coll.isTrigger = true;
        }
    }
}
