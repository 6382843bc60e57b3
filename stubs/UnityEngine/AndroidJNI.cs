// Stand-in for UnityEngine.AndroidJNI: there is no Java VM behind it, so attaching a thread does nothing and reports 0 (JNI_OK), as the Android bridge's calls do.
namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
    }
}
