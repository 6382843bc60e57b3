/*
 * Passes a drag-end value on to its group's matching callback.
 */
using UnityEngine;

public class Sum_Sets_Piece : MonoBehaviour
{
    public Sum_Sets_Group p;
    public void OnEndDragCallback(int val)
    {
        p.OnEndDragCallback(val);
    }
}
