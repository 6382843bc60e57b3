/*
 * Lets a player drag a dog piece to reorder it among others. Set stores the piece's resting
 * position and adds a frozen Rigidbody, and Update moves the piece under the pointer while
 * dragging. When the dragged piece touches another dog, the two swap resting positions and order
 * values. On release the piece snaps to its resting position and the shared main script checks the
 * sorting, and all input is ignored while that script's blockInteraction flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Challenge_VIS_KIN_Dog : MonoBehaviour
{
    /// Variables already set
    public int order = -1;
    public string id = "";
    /// ////////////////////////////////////////////////////////////////////
    /// Child's movement
    private bool dragging;
    private Vector3 firstPos;
    /// ////////////////////////////////////////////////////////////////////
    private Challenge_VIS_KIN_Order_Size_Dogs_1 mainScript;
    /// ////////////////////////////////////////////////////////////////////

    public void Set(int _order, string _id)
    {
        // Set must run before any mouse event, because OnMouseDown and OnMouseUp use mainScript
        // without a null check.
        mainScript = Challenge_VIS_KIN_Order_Size_Dogs_1.instance;
        order = _order;
        id = _id;
        firstPos = transform.position;

        // The Rigidbody lets OnCollisionEnter fire, and every axis is frozen so physics never
        // moves the dog: only Update or the swap code sets its position.
        Rigidbody r = this.gameObject.AddComponent<Rigidbody>();
        r.useGravity = false;
        /// Freeze all positions and rotations
        r.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
    }

    #region positions checker
    public void SwapDogsPositions(Transform otherDog, bool sound = true)
    {
        if (sound) 
            mainScript.PlaySoundSwap();

        Challenge_VIS_KIN_Dog otherDogChildControl = otherDog.GetComponent<Challenge_VIS_KIN_Dog>();

        /// Swap firstPositions
        Vector3 tempPos = this.firstPos;
        this.firstPos = otherDogChildControl.firstPos;
        otherDogChildControl.firstPos = tempPos;

        /// Set positions
        otherDog.position = tempPos;

        /// Swap orders
        int tempOrder = this.order;
        this.order = otherDogChildControl.order;
        otherDogChildControl.order = tempOrder;
    }

    public void SetFirstPos() { transform.position = firstPos; }
    #endregion
    #region touch functions
    void Update()
    {
        if ((mainScript != null) && (mainScript.blockInteraction))
            return;

        if (dragging)
        {
            Vector3 position = Input.mousePosition;
            // ScreenToWorldPoint reads z as distance from the camera. With the camera at z = -10
            // this gives 10, which places the dog on the z = 0 plane.
            position.z = Camera.main.transform.position.z*-1;
            Vector3 v = Camera.main.ScreenToWorldPoint(position);
            transform.position = v;
        }
    }

    void OnMouseDown()
    {
        if (mainScript.blockInteraction)
            return;

        mainScript.PlaySoundPick();

        dragging = true;
    }

    void OnMouseUp()
    {
        if (mainScript.blockInteraction)
            return;

        SetFirstPos();
        dragging = false;
        mainScript.PlaySoundDrop();
        mainScript.CheckDogsSorting();
    }
    #endregion
    void OnCollisionEnter(Collision collision)
    {
        if (dragging)
        {
            SwapDogsPositions(collision.transform);
        }
    }
}
