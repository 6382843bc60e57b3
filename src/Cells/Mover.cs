/*
 * Keeps a cell drifting in straight lines inside the camera view. Start is a coroutine that moves
 * the cell along its heading each frame while moving is true. When moving is false, it aims the
 * cell at a random point within the bounds it computed at start. Update clamps the position into
 * the view minus a margin, and any clamp zeroes the Rigidbody velocity and clears moving. Becoming
 * invisible clears moving as well.
 */
using System.Collections;
using UnityEngine;

namespace Cells
{
    public class Mover : MonoBehaviour
    {
        public float movementSpeed = 3f;
        /// <summary>
        /// The bounds shrink by localScale.x * S on each side, so a cell with scale 2 stays 0.74
        /// units away from the edges.
        /// </summary>
        public float S = 0.37f;
        private bool moving;

        private void Update()
        {
            var worldEdgesMax = Camera.main.ViewportToWorldPoint(Vector3.one);
            var worldEdgesMin = Camera.main.ViewportToWorldPoint(Vector3.zero);
            // The x scale also sets the vertical margin.
            worldEdgesMin.x += transform.localScale.x * S;
            worldEdgesMin.y += transform.localScale.x * S;
            worldEdgesMax.x -= transform.localScale.x * S;
            worldEdgesMax.y -= transform.localScale.x * S;
            var movement = transform.position;
            var flipped = false;


            if (movement.x < worldEdgesMin.x)
            {
                movement.x = worldEdgesMin.x;
                flipped = true;
            }

            if (movement.y < worldEdgesMin.y)
            {
                movement.y = worldEdgesMin.y;
                flipped = true;
            }

            if (movement.x > worldEdgesMax.x)
            {
                movement.x = worldEdgesMax.x;
                flipped = true;
            }

            if (movement.y > worldEdgesMax.y)
            {
                movement.y = worldEdgesMax.y;
                flipped = true;
            }

            if (flipped)
            {
                transform.position = movement;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                moving = false;
            }
        }

        /// <summary>
        /// These bounds use the scale at start, so a cell that grows later still picks targets from
        /// the first bounds.
        /// </summary>
        private IEnumerator Start()
        {
            // Get the viewport edges in world coordinates
            var worldEdgesMax = Camera.main.ViewportToWorldPoint(Vector3.one);
            var worldEdgesMin = Camera.main.ViewportToWorldPoint(Vector3.zero);
            worldEdgesMin.x += transform.localScale.x * S;
            worldEdgesMin.y += transform.localScale.x * S;
            worldEdgesMax.x -= transform.localScale.x * S;
            worldEdgesMax.y -= transform.localScale.x * S;

            // Set an initial movement direction
            var movementDirection = (Vector3) Random.insideUnitCircle.normalized;

            // We know that we are visible so set this to true now
            moving = true;
            while (true)
            {
                if (moving)
                {
                    // movementSpeed is in world units per second.
                    transform.position += movementDirection * movementSpeed * Time.deltaTime;
                    yield return null;
                }
                else
                {
                    // We only flip our movement direction if we are out of view
                    // This way it is ensured that no other weird flips will occur
                    movementDirection = new Vector3(Random.Range(worldEdgesMin.x, worldEdgesMax.x),
                        Random.Range(worldEdgesMin.y, worldEdgesMax.y), 0) - transform.position;
                    // The new heading points from the current position to the random point, so
                    // after a clamp the cell turns back into view.
                    movementDirection.Normalize();
                    moving = true;
                    yield return null;
                }
            }
        }

        private void OnBecameInvisible()
        {
            moving = false;
        }
    }
}
