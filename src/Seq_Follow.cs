/*
 * Each frame, copies the target's world position onto this object for each flagged axis, plus that
 * axis's offset. Unflagged axes, and a null target, leave the position unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Seq_Follow : MonoBehaviour
{
    public Transform target;

    public bool _x;
    public bool _y;
    public bool _z;

    public float _xoff;
    public float _yoff;
    public float _zoff;

    private void Update()
    {
        if (target != null)
        {
            Vector3 newPos = transform.position;
            if (_x) newPos.x = target.position.x + _xoff;
            if (_y) newPos.y = target.position.y + _yoff;
            if (_z) newPos.z = target.position.z + _zoff;

            transform.position = newPos;
        }
    }
}
