// Stand-in for UnityEngine.Camera: a state holder whose screen/viewport/world conversions are the plain projection arithmetic; nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        Matrix4x4? customProjection;

        static Camera tagged;

        // The enabled camera tagged "MainCamera", else the first enabled camera in the scene; the tagged one is kept while it
        // stays so, as Unity caches it.
        public static Camera main
        {
            get
            {
                if (tagged != null && tagged.isActiveAndEnabled && tagged.CompareTag("MainCamera")) return tagged;
                var cameras = FindObjectsOfType<Camera>();
                foreach (var camera in cameras)
                    if (camera.CompareTag("MainCamera")) return tagged = camera;
                // When no camera carries the tag, this falls back to the first camera found, where
                // Unity's Camera.main gives null.
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }

        int TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;
        int TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;

        public Rect pixelRect => new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        /// <summary>
        /// Read-only here, while Unity's aspect can also be set to override the ratio of the pixel
        /// rect.
        /// </summary>
        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

        public Matrix4x4 worldToCameraMatrix =>
            Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
        Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;

        public Matrix4x4 projectionMatrix
        {
            get => customProjection ?? DefaultProjection();
            set => customProjection = value;
        }

        public void ResetProjectionMatrix() { customProjection = null; }

        Matrix4x4 DefaultProjection()
        {
            var m = Matrix4x4.zero;
            float near = nearClipPlane, far = farClipPlane;
            if (orthographic)
            {
                m[0, 0] = 1f / (orthographicSize * aspect);
                m[1, 1] = 1f / orthographicSize;
                m[2, 2] = -2f / (far - near);
                m[2, 3] = -(far + near) / (far - near);
                m[3, 3] = 1f;
            }
            else
            {
                float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                m[0, 0] = f / aspect;
                m[1, 1] = f;
                m[2, 2] = (far + near) / (near - far);
                m[2, 3] = 2f * far * near / (near - far);
                m[3, 2] = -1f;
            }
            return m;
        }

        // Viewport: (0,0) bottom left to (1,1) top right; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 view = worldToCameraMatrix.MultiplyPoint(position);
            Vector4 clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
            float w = clip.w == 0f ? 1f : clip.w;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -view.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var inverse = projectionMatrix.inverse;
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
            Vector4 near = inverse * new Vector4(nx, ny, -1f, 1f);
            Vector4 far = inverse * new Vector4(nx, ny, 1f, 1f);
            Vector3 a = new Vector3(near.x, near.y, near.z) / near.w, b = new Vector3(far.x, far.y, far.z) / far.w;
            float t = Mathf.Approximately(a.z, b.z) ? 0f : (-position.z - a.z) / (b.z - a.z);
            return cameraToWorldMatrix.MultiplyPoint(a + (b - a) * t);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return new Vector3(pixels.x + position.x * pixels.width, pixels.y + position.y * pixels.height, position.z);
        }

        Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return new Vector3((position.x - pixels.x) / pixels.width, (position.y - pixels.y) / pixels.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

        Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 further = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(origin, further - origin);
        }
    }

    public static class GL
    {
        // The stand-in draws nothing, so the graphics API's projection is the camera's own.
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) => proj;
    }
}
