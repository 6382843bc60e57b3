/*
 * Rotates this object to follow the device orientation reported by an Android plugin over JNI.
 * Each Update reads a 3×3 rotation matrix, builds a quaternion from it, applies the calibration
 * q0, and averages the last samples results to smooth the motion. A mouse or touch press calls
 * Calib, which makes the current pose the reference.
 */
using UnityEngine;

public class CompassJNI : MonoBehaviour
{
    /// <summary>
    /// Plugin angles are converted from radians to degrees each frame; the plugin's X, Y and Z
    /// values are stored in yRot, zRot and xRot.
    /// </summary>
    private static float xRot;
    private static float yRot;
    private static float zRot;
    private Quaternion q0 = new Quaternion(0.6f, 0.3f, -0.4f, 0.7f);
    private Quaternion q;

    public Transform ax1;
    public Transform ax2;

    float[] R = new float[9];

    private void Start()
    {
        AndroidJNI.AttachCurrentThread();
        // samples is read here to size the window, and Update indexes past_ag with it, so it must
        // not change after Start.
        past_ag = new Quaternion[samples];
    }

    void Calib()
    {
        // Inverting the current q makes q0 * q the identity for this pose, so later rotations are
        // relative to it.
        q0 = Quaternion.Inverse(q);
        Debug.Log(q0);
    }

    public static bool supportsGyroscope()
    {
        using (AndroidJavaClass proxy = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = proxy.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            AndroidJavaClass clsPlugin = new AndroidJavaClass(WelveLorInfo.namePackageAndroid + ".PleIQActivity");
            return clsPlugin.CallStatic<bool>("supportsGyroscope");
        }
    }

    public static bool isSupported()
    {
        using (AndroidJavaClass proxy = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = proxy.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            AndroidJavaClass clsPlugin = new AndroidJavaClass(WelveLorInfo.namePackageAndroid + ".PleIQActivity");
            return clsPlugin.CallStatic<bool>("supportsCompass");
        }
    }

    public int samples = 4;
    private Quaternion[] past_ag;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) Calib();
        using (AndroidJavaClass proxy = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = proxy.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            AndroidJavaClass clsPlugin = new AndroidJavaClass(WelveLorInfo.namePackageAndroid + ".PleIQActivity");
            for (int i = 0; i < 9; i++)
            {
                R[i] = clsPlugin.CallStatic<float>("getR", i);
            }

            yRot = clsPlugin.CallStatic<float>("getRotX") * 180 / Mathf.PI;
            zRot = clsPlugin.CallStatic<float>("getRotY") * 180 / Mathf.PI;
            xRot = clsPlugin.CallStatic<float>("getRotZ") * 180 / Mathf.PI;

        }

        // Elements 2, 5 and 8 give the forward axis, and 1, 4 and 7 give the up axis, which is
        // negated for LookRotation.
        Vector3 fwd = new Vector3(R[2], R[5], R[8]);
        Vector3 up = new Vector3(R[1], R[4], R[7]);

        q = Quaternion.LookRotation(fwd, -up);
        Quaternion ag = q0 * q;

        // Shifts the window left, dropping the oldest sample; entries not yet filled stay as
        // all-zero quaternions and add nothing to the sum.
        for(int i = 0; i < samples - 1; i++)
        {
            past_ag[i] = past_ag[i + 1];
        }

        past_ag[samples - 1] = ag;

        Quaternion q_avg = new Quaternion(0f, 0f, 0f, 0f);

        foreach (Quaternion q in past_ag)
        {
            // Flips samples into the same hemisphere as the running sum, since q and -q are the
            // same rotation. Example: with only ag stored, its dot with the zero sum is 0, so -ag
            // is added, which still normalizes to the same rotation.
            if (Quaternion.Dot(q, q_avg) > 0)
            {
                q_avg.x += q.x;
                q_avg.y += q.y;
                q_avg.z += q.z;
                q_avg.w += q.w;
            }
            else
            {
                q_avg.x += -q.x;
                q_avg.y += -q.y;
                q_avg.z += -q.z;
                q_avg.w += -q.w;
            }
        }

        float m = Mathf.Sqrt(q_avg.x * q_avg.x + q_avg.y * q_avg.y +
                             q_avg.z * q_avg.z + q_avg.w * q_avg.w);
        // Normalize
        if (m > 0.0001)
        {
            q_avg.x /= m;
            q_avg.y /= m;
            q_avg.z /= m;
            q_avg.w /= m;
        }
        else
        {
            // A near-zero sum cannot be normalized, so the latest unsmoothed rotation is used.
            q_avg = ag;
        }

        transform.rotation = q_avg;
    }
}
