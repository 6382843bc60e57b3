// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode, Gyroscope, Compass and TouchScreenKeyboard: no device; a test sets touches, mouse and keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Space = 32,
        UpArrow = 273, RightArrow = 275, LeftArrow = 276, LeftControl = 306
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
        public Vector3 rotationRateUnbiased { get; set; }
    }

    public class Compass
    {
        public Vector3 rawVector { get; set; }
        public bool enabled { get; set; }
    }

    public static class Input
    {
        static Touch[] currentTouches = new Touch[0];
        static Vector3 currentMousePosition;
        static readonly Dictionary<int, int> buttonDownFrame = new Dictionary<int, int>();
        static readonly Dictionary<int, int> buttonUpFrame = new Dictionary<int, int>();
        static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        static readonly Dictionary<KeyCode, int> keyDownFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> keyUpFrame = new Dictionary<KeyCode, int>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool compensateSensors { get; set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static Compass compass { get; private set; } = new Compass();
        public static Vector3 acceleration { get; set; }

        public static Vector3 mousePosition => currentMousePosition;
        public static Touch[] touches => (Touch[])currentTouches.Clone();
        public static int touchCount => currentTouches.Length;
        public static bool anyKey => keysHeld.Count > 0 || buttonsHeld.Count > 0;

        public static Touch GetTouch(int index) => currentTouches[index];

        public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);
        public static bool GetMouseButtonDown(int button) => buttonDownFrame.TryGetValue(button, out int frame) && frame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => buttonUpFrame.TryGetValue(button, out int frame) && frame == Time.frameCount;

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keyDownFrame.TryGetValue(key, out int frame) && frame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => keyUpFrame.TryGetValue(key, out int frame) && frame == Time.frameCount;

        /// <summary>
        /// An axis name that was never set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        // What the device would report; the start and tests set these. A press or release counts as "Down"/"Up" in the current frame.
        public static void SetTouches(params Touch[] touches) { currentTouches = touches ?? new Touch[0]; }
        public static void SetMousePosition(Vector3 position) { currentMousePosition = position; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && buttonsHeld.Add(button)) buttonDownFrame[button] = Time.frameCount;
            if (!pressed && buttonsHeld.Remove(button)) buttonUpFrame[button] = Time.frameCount;
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && keysHeld.Add(key)) keyDownFrame[key] = Time.frameCount;
            if (!pressed && keysHeld.Remove(key)) keyUpFrame[key] = Time.frameCount;
        }

        public static void ResetInputAxes()
        {
            currentTouches = new Touch[0];
            buttonsHeld.Clear(); buttonDownFrame.Clear(); buttonUpFrame.Clear();
            keysHeld.Clear(); keyDownFrame.Clear(); keyUpFrame.Clear();
            axes.Clear();
        }

        // A fresh start's input (for Host.Reset): the above, the pointer at the origin, the device at rest and no keyboard shown.
        internal static void Reset()
        {
            ResetInputAxes();
            currentMousePosition = default;
            compensateSensors = false;
            gyro = new Gyroscope();
            compass = new Compass();
            acceleration = default;
            TouchScreenKeyboard.visible = false;
        }
    }

    public class TouchScreenKeyboard
    {
        public static bool visible { get; set; }
        public bool active { get; set; }
    }
}
