/*
 * Once at start, multiplies the radius of every listed house obstacle and walker by 30; for
 * example, 0.1 becomes 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeObstacles : MonoBehaviour
{
    public List<Walk.Obstacle> houseObstacle;
    public List<Walk.Walker> houseWalkers;

    // Use this for initialization
    void Start()
    {
        foreach (var obs in houseObstacle)
        {
            obs.radius = obs.radius * 30;
        }

        foreach (var walk in houseWalkers)
        {
            walk.radius = walk.radius * 30;
        }
    }
}
