// Stand-in for the Standard Assets image effects (UnityStandardAssets.ImageEffects): camera effect components holding their settings, nothing rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class PostEffectsBase : MonoBehaviour
    {
    }

    public class BloomOptimized : PostEffectsBase
    {
        public float threshold = 0.25f;
        public float intensity = 0.75f;
    }

    public class ColorCorrectionCurves : PostEffectsBase
    {
        public float saturation = 1.0f;
    }

    public class DepthOfField : PostEffectsBase
    {
        public float aperture = 0.5f;
    }

    public class ScreenOverlay : PostEffectsBase
    {
        public float intensity = 1.0f;
    }
}
