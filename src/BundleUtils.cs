using UnityEngine;

/// <summary>
/// Names the platform folder of the asset bundles for the running player.
/// </summary>
public static class BundleUtils
{
    /// <summary>
    /// "Android", "iOS", "WebGL", "StandaloneWindows", "StandaloneOSX" or "StandaloneLinux64"; null
    /// for a platform without bundles.
    /// </summary>
    public static string GetRuntimePlatformForAssetBundles()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WebGLPlayer:
                return "WebGL";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "StandaloneWindows";
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return "StandaloneOSX";
            case RuntimePlatform.LinuxPlayer:
            case RuntimePlatform.LinuxEditor:
                return "StandaloneLinux64";
            default:
                return null;
        }
    }
}
