using UnityEngine;

namespace Walk
{
    /// <summary>
    /// A round obstacle standing on a Walk.Cube. Walkers keep radius plus their own radius away
    /// from it; the cube sets itself here in its Start.
    /// </summary>
    public class Obstacle : MonoBehaviour
    {
        public float radius = 0.5f;

        [HideInInspector]
        public Cube cube;
    }
}
