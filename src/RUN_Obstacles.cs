/*
 * Supplies random obstacle instances for track chunks from a list of obstacle prefabs that is
 * loaded on first use. GetObstacle either returns a fresh copy named like its prefab or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class RUN_Obstacles : MonoBehaviour
{
    private List<GameObject> obstacles = new List<GameObject>();

    /// <summary>
    /// Random.Range(0, 100) &lt;= 60 accepts 61 of 100 values, about a 61% obstacle chance.
    /// </summary>
    private int obstaclePercent = 60;

    private void LoadObstacles()
    {
        GameObject music_cone = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("prefabs/music_cone", true);
        GameObject music_box = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("prefabs/music_box", true);
        GameObject music_frame = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("prefabs/music_frame", true);

        obstacles.Add(music_cone);
        obstacles.Add(music_box);
        obstacles.Add(music_frame);
    }

    public Transform GetObstacle()
    {
        // Lazy load on the first call, so the asset store must be ready by then.
        if (obstacles.Count == 0)
        {
            this.LoadObstacles();
        }

        if (Random.Range(0, 100) <= obstaclePercent)
        {
            int index = Random.Range(0, obstacles.Count);
            GameObject ob = Instantiate(obstacles[index]);
            // Keeps the prefab name so RUN_Notes can position the obstacle by name.
            ob.name = obstacles[index].name;

            return ob.transform;
        }

        return null;
    }
}
