/*
 * Moves a road chunk toward negative z at the runner's speed during play. Once it falls more than
 * two chunk lengths behind, it is destroyed if destroy is set, or otherwise recycled through
 * DestroyChunk.
 */
using UnityEngine;

public class RUN_Chunk : MonoBehaviour
{
    public bool destroy = false;

    private void Update()
    {
        if (Challenge_MUS_VIS_1_Notes_Runner.instance.gameStatus == Challenge_MUS_VIS_1_Notes_Runner.GAME_STATUS.playing)
        {
            transform.Translate(Challenge_MUS_VIS_1_Notes_Runner.instance.moveVector * Challenge_MUS_VIS_1_Notes_Runner.instance.speed * Time.deltaTime);
        }
    }

    private void FixedUpdate()
    {
        if (transform.position.z < -Challenge_MUS_VIS_1_Notes_Runner.instance.chunkSizeZ * 2)
        {
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                Challenge_MUS_VIS_1_Notes_Runner.instance.DestroyChunk(this);
            }
        }
    }
}
