/*
 * Builds two pools of scenery objects, islands and clouds, lays them out along z, and scrolls them
 * as a looping parallax backdrop while the game plays. CreateIslands and CreateIClouds must run
 * before CreateWorld, which parents the pooled objects under two new containers and activates a
 * random subset of them. Update then moves each container backward and snaps it forward once its
 * last item has gone by.
 */
using System.Collections.Generic;
using UnityEngine;

public class ALB_Enviro : MonoBehaviour
{
    List<Transform> enviroIslands = new List<Transform>();
    List<Transform> enviroClouds = new List<Transform>();

    Transform containerIslands;
    Transform containerClouds;

    /// <summary>
    /// Number of instances each Create call spawns, and also the number of random picks CreateWorld
    /// makes per pool.
    /// </summary>
    int maxPool = 50;
    /// <summary>
    /// Margin used by the wrap test in Update; tripled, it gives z 30, the position a container
    /// jumps back to.
    /// </summary>
    float offset = 10;
    /// <summary>
    /// z just beyond the last activated island, in container space; Update uses it to tell when the
    /// whole strip has scrolled past.
    /// </summary>
    float last_island_pos;
    float last_cloud_pos;

    float paralaxSpeed = 5;

    public void CreateIslands(GameObject prop)
    {
        for (int i = 0; i < maxPool; i++)
        {
            GameObject g = Instantiate(prop, Vector3.zero, Quaternion.identity) as GameObject;
            g.name = prop.name;
            MeshRenderer mr = g.GetComponent<MeshRenderer>();
            // Reassigns each instance's shader with the one found under the same name; reading
            // material gives each instance its own material.
            mr.material.shader = Shader.Find(mr.material.shader.name);
            enviroIslands.Add(g.transform);
        }
    }

    public void CreateIClouds(GameObject prop)
    {
        for (int i = 0; i < maxPool; i++)
        {
            GameObject g = Instantiate(prop, Vector3.zero, Quaternion.identity) as GameObject;
            g.name = prop.name;
            MeshRenderer mr = g.GetComponent<MeshRenderer>();
            mr.material.shader = Shader.Find(mr.material.shader.name);
            enviroClouds.Add(g.transform);
        }
    }

    public void CreateWorld()
    {
        containerIslands = new GameObject().transform;
        containerClouds = new GameObject().transform;

        containerIslands.position = Vector3.zero;
        containerClouds.position = new Vector3(0, 10, 0);

        foreach (Transform t in enviroIslands)
        {
            t.gameObject.SetActive(false);
            t.SetParent(containerIslands);
            // Random yaw in whole degrees from -90 to 89, with x at 90 so the mesh lies flat.
            t.rotation = Quaternion.Euler(90, Random.Range(-90, 90), 0);
        }

        foreach (Transform t in enviroClouds)
        {
            t.gameObject.SetActive(false);
            t.SetParent(containerClouds);
            t.rotation = Quaternion.Euler(90, Random.Range(-90, 90), 0);
        }

        float b_pos = 0;
        float b_pos2 = 0;

        for (int i = 0; i < maxPool; i++)
        {
            // Picks are random with replacement, so an already active item is skipped and usually
            // fewer than maxPool items are shown; the z cursor only advances on a hit.
            Transform t = enviroIslands[Random.Range(0, enviroIslands.Count)];
            if(t.gameObject.activeInHierarchy == false)
            {
                b_pos = Random.Range(-15, 15);
                t.transform.localPosition = new Vector3(b_pos, 0, b_pos2);
                t.gameObject.SetActive(true);
                // Each gap to the next island is 15 to 24 units. For example, three hits with gaps
                // 15, 20 and 24 leave last_island_pos at 59.
                b_pos2 += Random.Range(0, 10) + 15;
            }
        }
        last_island_pos = b_pos2;


        b_pos = 0;
        b_pos2 = 0;
        for (int i = 0; i < maxPool; i++)
        {
            Transform t = enviroClouds[Random.Range(0, enviroClouds.Count)];
            if (t.gameObject.activeInHierarchy == false)
            {
                b_pos = Random.Range(-10, 10);
                t.transform.localPosition = new Vector3(b_pos, 0, b_pos2);
                // Width and height are each a random value from 15 to 24.
                t.transform.localScale = new Vector2(Random.Range(0, 10) + 15, Random.Range(0, 10) + 15);
                t.gameObject.SetActive(true);
                // Clouds are spaced more tightly than islands, with gaps of 10 to 19 units.
                b_pos2 += Random.Range(0, 10) + 10;
            }
        }
        last_cloud_pos = b_pos2;
    }


    void Update()
    {
        // Scrolling only runs while the shared game state is PLAYING, so any other state freezes
        // the backdrop where it is.
        if (Challenge_INTER_KIN_Lead_Flock_1.instance.gameStatus == Challenge_INTER_KIN_Lead_Flock_1.GAME_STATUS.PLAYING)
        {
            paralaxSpeed = Challenge_INTER_KIN_Lead_Flock_1.instance.globalSpeed;
            containerIslands.Translate(Vector3.back * Time.deltaTime * paralaxSpeed);
            // Clouds move at twice the island speed, which gives the parallax depth.
            containerClouds.Translate(Vector3.back * Time.deltaTime * paralaxSpeed * 2);

            // Wraps once the whole strip has passed. With last_island_pos at 200, the container
            // resets when z drops below -210 and jumps to z 30, so the first item enters again
            // from ahead.
            if (containerIslands.position.z < -last_island_pos - offset)
            {
                containerIslands.position = new Vector3(0, 0, offset * 3);
            }

            if (containerClouds.position.z < -last_cloud_pos - offset)
            {
                containerClouds.position = new Vector3(0, 10, offset * 3);
            }
        }
    }
}
