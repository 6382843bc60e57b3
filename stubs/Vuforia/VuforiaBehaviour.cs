// Stands in for Vuforia's VuforiaBehaviour (the AR camera component; src only turns it on and off).
using UnityEngine;

namespace Vuforia
{
    public class VuforiaBehaviour : MonoBehaviour
    {
    }
}
