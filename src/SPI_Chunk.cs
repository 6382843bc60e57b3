/*
 * Holds one spiral road chunk and re-rolls its look on reuse: obstacle, tunnel, segment color, one
 * optional hole and an optional goal marker. Awake caches each segment's renderer and collider by
 * child order, and Initialize, CreateHole and IsGoal toggle them.
 */
using System.Collections.Generic;

using UnityEngine;

public class SPI_Chunk : MonoBehaviour {

    List<MeshRenderer> meshes = new List<MeshRenderer> ();
    List<MeshCollider> colliders = new List<MeshCollider> ();

    public Transform letterSpawn;
    public Transform obstacle;
    public Transform segments;
    public Transform tunnels;
    public GameObject goal;

    Vector3 obstacleInitialPosition;

    private void Awake () {
        PrepareObstacles ();
        PrepareTunnels ();
        PrepareSegments ();

        goal.SetActive (false);
    }

    void PrepareObstacles () {
        obstacleInitialPosition = obstacle.localPosition;
        obstacle.gameObject.SetActive (false);
    }
    void PrepareTunnels () {
        foreach (Transform t in tunnels) {
            t.gameObject.SetActive (false);
        }
    }

    void PrepareSegments () {
        foreach (Transform segment in segments) {
            meshes.Add (segment.GetComponent<MeshRenderer> ());
            colliders.Add (segment.GetComponent<MeshCollider> ());
        }

    }

    public void Initialize () {
        // While the challenge is not Playing the obstacle keeps its current state; only tunnels
        // and colors are re-rolled.
        if (Challenge_LIN_VIS_1_Alphabet_Spiral.instance != null) {

            if (Challenge_LIN_VIS_1_Alphabet_Spiral.instance.gameStatus == Challenge_LIN_VIS_1_Alphabet_Spiral.GAME_STATUS.Playing) {

                obstacle.localPosition = obstacleInitialPosition;

                // Values above 50 are 49 of 100, so about 49% of chunks get an obstacle.
                if (Random.Range (0, 100) > 50) {

                    var isRight = Random.Range (0, 100) > 50 ? 0.7f : -0.7f;

                    var finalPosition = obstacle.transform.localPosition;

                    // About 66% of placed obstacles are shifted 0.7 units to one side along local
                    // z.
                    if (Random.Range (0, 100) > 33) {
                        finalPosition.z += isRight;
                    }

                    obstacle.transform.localPosition = finalPosition;
                    obstacle.gameObject.SetActive (true);
                }
                else {
                    // no hay obstaculos
                    obstacle.gameObject.SetActive (false);
                }
            }

            PrepareTunnels ();

            // Hides all tunnels first, then shows one random tunnel for 70% of chunks.
            if (Random.Range (0, 100) >= 30) {
                tunnels.GetChild (Random.Range (0, tunnels.childCount)).gameObject.SetActive (true);
            }

            var color = Challenge_LIN_VIS_1_Alphabet_Spiral.instance.GetColor ();

            int i = 0;
            foreach (Transform t in segments) {
                // Resets any earlier hole; meshes and colliders share the segments' child order,
                // so index i matches this segment.
                meshes[i].enabled = true;
                colliders[i].isTrigger = false;
                // Reading material gives each renderer its own instance, so the color changes only
                // this chunk.
                meshes[i].material.color = color;
                base.transform.gameObject.SetActive (true);
                i++;
            }
        }
    }

    public void CreateHole () {
        // One random segment turns invisible and non-solid; the obstacle and tunnels are hidden so
        // the gap stays clear.
        var index = Random.Range (0, segments.childCount);
        meshes[index].enabled = false;
        colliders[index].isTrigger = true;

        obstacle.gameObject.SetActive (false);

        PrepareTunnels ();
    }

    public void IsGoal () {
        goal.SetActive (true);
        obstacle.gameObject.SetActive (false);
        // Hides the whole tunnels parent rather than each child as PrepareTunnels does.
        tunnels.gameObject.SetActive (false);
    }


}
