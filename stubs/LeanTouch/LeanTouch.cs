// Stand-in for the Lean Touch asset's LeanScale, LeanRotate and LeanSelectable: plain holders of the settings src gives them.
using UnityEngine;

namespace Lean.Touch
{
    public class LeanScale : MonoBehaviour
    {
        public Transform specialTransform;
    }

    public class LeanRotate : MonoBehaviour
    {
        public Vector3 RotateAxis = Vector3.forward;
    }

    public class LeanSelectable : MonoBehaviour
    {
        public bool IsSelected { get; set; }
    }
}
