// Stands in for the Gradient Sky asset's GradientSkyCamera (the camera-background variant of GradientSkyCommon).
using UnityEngine;

namespace Talteto
{
    /// <summary>
    /// Keeps a sky mesh built from the gradient for the camera's background. It is built when the
    /// component is enabled, so turning it off and on takes a new gradient, and rebuilt when the
    /// gradient's colour keys change.
    /// </summary>
    public class GradientSkyCamera : GradientSkyCommon
    {
        [HideInInspector] public Mesh skyMesh;

        void OnEnable()
        {
            skyMesh = CreateMesh();
        }

        void Update()
        {
            if (gradient.colorKeys.Length != cacheGradient.colorKeys.Length)
            {
                skyMesh = CreateMesh();
                return;
            }

            for (int i = 0; i < gradient.colorKeys.Length; i++)
            {
                if (IsColorKeyApproxEqual(gradient.colorKeys[i], cacheGradient.colorKeys[i]) == false)
                {
                    skyMesh = CreateMesh();
                    return;
                }
            }
        }
    }
}
