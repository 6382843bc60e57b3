// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass) and UnityEngine.Android.Permission: no Java VM behind it; permissions are a set a test may fill.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // There is no Java side: calls do nothing and calls with a result give that type's default (null, 0, false).
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) => default;
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string Camera = "android.permission.CAMERA";

        // Permissions the user has granted. A request is answered as the user allowing it; the system's dialog pauses the
        // app (OnApplicationPause(true)) and gives it back at the next frame (OnApplicationPause(false)).
        public static readonly HashSet<string> granted = new HashSet<string>();

        public static bool HasUserAuthorizedPermission(string permission) => granted.Contains(permission);
        public static void RequestUserPermission(string permission)
        {
            granted.Add(permission);
            Host.SendToAll("OnApplicationPause", true);
            Host.AtNextFrame(() => Host.SendToAll("OnApplicationPause", false));
        }
    }
}
