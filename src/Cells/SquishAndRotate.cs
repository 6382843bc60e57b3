using UnityEngine;

namespace Cells
{
    /// <summary>
    /// Keeps a cell alive on screen: it turns about the view axis at rotationSpeedAngle degrees
    /// per second, and its children squish, width and height swapping by squishAmount of their
    /// scale over each squishPeriod seconds. The cell's own scale is left to CollisionDetector,
    /// which sizes it by its number.
    /// </summary>
    public class SquishAndRotate : MonoBehaviour
    {
        public float rotationSpeedAngle;
        public float squishAmount = 0.1f;
        public float squishPeriod = 2f;

        private Vector3[] baseScales;

        private void Start()
        {
            baseScales = new Vector3[transform.childCount];
            for (int i = 0; i < baseScales.Length; i++)
                baseScales[i] = transform.GetChild(i).localScale;
        }

        private void Update()
        {
            transform.Rotate(0f, 0f, rotationSpeedAngle * Time.deltaTime);
            float s = squishAmount * Mathf.Sin(Time.time * 2f * Mathf.PI / squishPeriod);
            for (int i = 0; i < baseScales.Length && i < transform.childCount; i++)
            {
                Vector3 b = baseScales[i];
                transform.GetChild(i).localScale = new Vector3(b.x * (1f + s), b.y * (1f - s), b.z);
            }
        }
    }
}
