/*
 * Defines a rounded-cube walking surface around this object and links its Obstacle children to it.
 */
using System;
using UnityEngine;


namespace Walk
{
    public class Cube : MonoBehaviour
    {
        public float radius = 3.0f;
        [Range(0, 0.99f)]
        public float sharpen = 0.1f;

        [HideInInspector]
        public Obstacle[] obstacles;

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, radius);
        }

        // Start is called before the first frame update
        void Start()
        {
            obstacles = transform.GetComponentsInChildren<Obstacle>();

            foreach (Obstacle obstacle in obstacles)
                obstacle.cube = this;
        }

        /// <summary>
        /// Clamps p's offset into an inner cube of half-size radius * sharpen, then steps (1 -
        /// sharpen) * radius from there toward p. With radius 3 and sharpen 0.1, p = (10, 0, 0)
        /// gives rp = (3, 0, 0) and N = (1, 0, 0); a p inside the inner cube gives a zero N and rp
        /// = p.
        /// </summary>
        public void filterPosition(Vector3 p, out Vector3 rp, out Vector3 N){
            Vector3 p2 = p - transform.position;
            Vector3 x = p-transform.position;
            float b = radius * sharpen;
            if (x.x < -b){ x.x = -b; }
            if (x.y < -b){ x.y = -b; }
            if (x.z < -b){ x.z = -b; }
            if (x.x > b){ x.x = b; }
            if (x.y > b){ x.y = b; }
            if (x.z > b){ x.z = b; }
            Vector3 raY = p2 - x;
            N = raY.normalized;
            raY = N * (1 - sharpen) * radius;
            rp = transform.position + x + raY;
        }
    }
}
